/*
 * Drives one fighter in a one-on-one battle, either the human player or an NPC as chosen by
 * npcflg, paired with an opposing controller held in targetActorCont. A PlayMaker FSM (ActPfsm)
 * runs the animation flow: this class sends it named events, and many private methods here that
 * the class never calls itself set act_state, spawn effects or resolve hits. An attack travels as
 * a "part:type" string into the opponent's Attacked, which reads the attacker's power through
 * getAttack; the attacker then checks the opponent's ckGuard, ckAvoid and ckChargeAttack to pick
 * its own follow-up event. Ki (kidame_now) and health (tairyoku_now) are clamped counters mirrored
 * to UI sliders. setUpBattle must supply the battle manager, and setPlayer or
 * loadEnemyFromPopCount must load actordata, before most members can run.
 */
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;
using Zalledex.dbsp;


public class DbsActorController : MonoBehaviour
{
	/// <summary>
	/// Combat state stored in act_state; it decides how Attacked resolves an incoming hit and which
	/// per-frame work Update does, and most methods that change it set one value directly.
	/// </summary>
	private enum ACTORSTATE
	{
		STAND,						//通常
		WAITATTACK,					//気弾待機
		CHARGELOOP,					//チャージ
		CHARGELOOP1,				//中チャージ
		CHARGELOOP2,				//大チャージ
		DASH,						//移動-近距離
		WAITSP,						//カードセレクト待ち
		SP,							//必殺技
		AVOID,						//回避
		GUARD,						//ガード
		REPEL,						//反射
		ACCUMULATE,					//気溜め
		CHARGEATTACK,				//チャージ気弾攻撃中
		CHARGEATTACKAVOID,			//チャージ回避中
		CHARGEATTACKJUST,			//チャージジャストアボイド攻撃中
		ATTACK,						//連打攻撃後スキ
		EVENT,						//イベント戦闘
	}

	public bool npcflg;							//プレイヤーかどうか
	public string playername;					//操作プレイヤーNo
	public GameObject viewcamera;				//アニメーションに使用するメインカメラ
	public GameObject groundobject;				//アニメーションに使用する床
	public GameObject actorbase;				//アニメーションに使用するキャラクターベース
	public GameObject actorObject;				//キャラクターのモデル

	public PlayMakerFSM ActPfsm;				//内部で使用するPlaymakerのFSMデータ

	/// <summary>
	/// Opposing fighter; hit resolution calls its Attacked, getAttack and state checks, and a
	/// player reads the current distance mode through it.
	/// </summary>
	public DbsActorController targetActorCont;	//ターゲットのアクターコントローラー
	public GameObject mytargetObject;			//攻撃対象

	public GameObject kidan;					//気弾オブジェクト
	public GameObject charge_kidan;				//チャージ気弾オブジェクト

	public GameObject chargeS_effect;			//チャージエフェクト(小)
	public GameObject chargeM_effect;			//チャージエフェクト(中)
	public GameObject chargeL_effect;			//チャージエフェクト(大)
	public GameObject kidan_effect;				//気弾エフェクト
	public GameObject chargekidan_effect;		//チャージ気弾エフェクト
	public GameObject guard_effect;				//ガードエフェクト
	public GameObject guardnear_effect;			//ガード成功エフェクト
	public GameObject guard_pos;				//ガード成功エフェクト発生位置
	public GameObject kidame_effect;			//気溜めエフェクト
	public GameObject kidamemax_effect;			//気溜めMAXエフェクト
	public GameObject kidame_pos;				//気溜めエフェクト発生位置
	public GameObject sp1;						//チャージエフェクト
	public GameObject sp2;						//必殺技ライン
	public GameObject sp3;						//必殺技固定エフェクト
	public GameObject sp4;						//必殺技最終攻撃固定エフェクト

	public Transform Righthand;					//武器にする右手
	public Transform Lefthand;					//武器にする左手
	public Transform Face;						//顔
	public Transform chargePos;					//チャージエフェクト発生位置
	public Transform nearPos;					//近距離位置
	public Transform farPos;					//遠距離位置
	public Transform spPos;						//必殺モード位置
	public Transform centerPos;					//カメラ中央位置

	public UISlider kislider;					//気力ゲージスライダー
	public UISlider tairyokuslider;				//体力ゲージスライダー
	public DbsBattleUi ui;						//プレイヤーUI制御

	// 接続オブジェクト
	private GameObject sp_lefthand;				//左手のエフェクト
	private GameObject sp_righthand;			//右手のエフェクト
	private GameObject sp_face;					//口のエフェクト
	private GameObject sp_obj_fire;				//放射エフェクト
	private GameObject sp_obj_kidame;			//気溜めエフェクト

	// ステータス
	public float kidame_start;					//初回気溜め値
	/// <summary>
	/// Upper bound that addKi enforces; setPlayer sets it from actordata.Sp and Start resets it to
	/// 0. Every ki gain (accumulating, regeneration, guarding, being hit) is a fraction of this
	/// value, so while it is 0 those gains are 0.
	/// </summary>
	private float kidame_max;					//気力最大値(初期値は0)
	public float kidame_now;					//気力
	private float tairyoku_max;					//体力最大値(初期値は0)
	private float tairyoku_now;					//体力
	/// <summary>
	/// Length of an NPC's chain of punches or shots; setStateAttack, EnergyAttack, EnergyMissAttack
	/// and Action_Kidan reset it to 0, and check_AttackRash and check_KidanRash pass it to
	/// ai.checkCombo before adding 1.
	/// </summary>
	public int combocount;						//気弾特殊コンボ数
	// 実行中処理変数
	private GameObject tmpcharge;				//チャージエフェクト格納
	private float guardtime;					//ガード時間カウンタ
	/// <summary>
	/// Seconds left in the window opened by an NPC's first combo hit in Attacked; Update counts it
	/// down only while game time runs.
	/// </summary>
	private float invincibletime;				//無敵時間カウンタ
	/// <summary>
	/// Seconds before StartAISpecial may choose a special again; set from actordata.CoolTime and
	/// counted down in Update.
	/// </summary>
	private float spcooltime;					//必殺技待機時間カウンタ
	private GameObject auraeffecttop;			//オーラのエフェクトオブジェクト(上)
	private GameObject auraeffectunder;			//オーラのエフェクトオブジェクト(下)
	private DbsBattleManager battlemanager;		//戦闘マネージャー
	/// <summary>
	/// Special currently in use, set by StartSpecial, changeSpecialDataType and
	/// changeSpecialDataFromNo; SpChage, SpFire, getSpecialAttack and showSPecialName read it, so
	/// one of those setters has to run first.
	/// </summary>
	private DbsSpecialData usespecialdata;		//発動中オリジナルデータ

	public DbsEnemyData actordata;				//現在のモデルデータ
	public DbsActorAI ai;						//自動操作データ
	private ACTORSTATE act_state;				//ステート
	private int actionline;						//現在行動中の直線移動番号
	/// <summary>
	/// Distance mode kept by this actor; only an NPC answers getDistance from it, a player forwards
	/// the query to its opponent, and checkSpecialGesture reads the opponent's value directly.
	/// </summary>
	private DbsActorHeader.DistanceMode dis_mode;//キャラ距離情報
	/// <summary>
	/// Body part that attackTarget recorded for the player's pending punch or charged shot; Attack
	/// and Charge_Attack treat null or "miss" as a whiff.
	/// </summary>
	private string attackparts;					//移動攻撃の場所
	private Vector3 attackpos;					//移動攻撃の位置
	public bool repelright;						//反射右手
	private Vector3 shotPos;					//狙うべき座標
	/// <summary>
	/// True after EnergyAttack, so the next shot homes on the opponent's target object; false after
	/// EnergyMissAttack, so it flies at shotPos. NPC shots home regardless.
	/// </summary>
	private bool homingshotflg;					//着弾地点を狙うかどうか
	private bool mutekiflg;						//無敵フラグ
	/// <summary>
	/// Data for special slots 0 and 1, looked up from the IDs in actordata.SetSpecial1 and
	/// SetSpecial2 and left null when a slot holds the empty marker 255; isUseSpecial, useKiSpecial
	/// and StartAISpecial use them only after that marker check.
	/// </summary>
	private DbsSpecialData special0;			//必殺技データ0
	private DbsSpecialData special1;			//必殺技データ1

	// 変化値
	public float regeneration_energy = 0.0001f;	//気力回復の何倍気溜めで気力が回復するか
	public float kidan_energy = 10;				//気弾使用気力
	public float chargekidan_energy = 10;		//チャージ気弾使用気力
	/// <summary>
	/// Fraction of kidame_max gained per second while accumulating: 0.01 with a 200 maximum gives 2
	/// ki per second.
	/// </summary>
	public float plus_energy = 0.01f;			//気溜めチャージ設定値
	public float guard_energy = 0.05f;			//ガードによる気力回復値
	public float damage_energy = 0.05f;			//被弾による気力回復値
	/// <summary>
	/// Pitch multipliers for the combo hit sound in Attacked: entries 0 to 4 follow comb1 to comb5,
	/// and an NPC's heavy first hit uses 5 for the body and 6 for the head.
	/// </summary>
	public float[] combpitch = new float[7];	//コンボヒットサウンドの音程
	public bool thinking = true;				//AIに思考を求める
	/// <summary>
	/// Multiplier on the defender's Def subtracted from the attacker's power; defenseval applies
	/// while guarding and nodefenseval otherwise, so with Def 10 a guarded hit loses 20 and an open
	/// hit loses 5.
	/// </summary>
	public float defenseval = 2f;				//防御時の攻撃失敗率
	public float nodefenseval = 0.5f;			//防御時以外の攻撃失敗率

	/// <summary>
	/// Resets state, distance, counters and timers before the first frame. kidame_max is zeroed
	/// here too, so a value setPlayer stored before Start runs does not survive it; an NPC then
	/// copies that 0 into kidame_now, and the player's battle window is told whether any special is
	/// affordable.
	/// </summary>
	void Start()
	{
		//　ステート初期化
		act_state = ACTORSTATE.STAND;
		//　初期距離
		dis_mode = DbsActorHeader.DistanceMode.NEAR;
		//　気溜めエフェクト削除
		if (sp_obj_kidame != null)
		{
			Object.Destroy(sp_obj_kidame);
		}
		//　自キャラ状態初期化
		kidame_max = 0;
		kidame_now = 0;
		combocount = 0;
		invincibletime = 0;		//無敵状態
		spcooltime = 0;			//必殺技クールタイム
		guardtime = 0;
		//　敵なら気力値を固定
		if (npcflg)
		{
			kidame_now = kidame_max;
		}
		//　プレイヤーなら必殺ボタンに反映
		else if(ui != null)
		{
			ui.setBattleWindow(checkSpecialButton());
		}
	}

	/// <summary>
	/// Per-frame upkeep, skipped whole while Time.deltaTime is 0, so a paused game freezes effect
	/// tracking, ki gain and both timers.
	/// </summary>
	void Update()
	{
		//　時間が止まっている間は止める
		if (0 < Time.deltaTime)
		{
			//　エフェクト位置更新
			if (sp_lefthand != null)
			{
				// The special and shot effects are created with no parent, so they are moved onto
				// their bones every frame to follow the animation.
				sp_lefthand.transform.position = Lefthand.position;
			}
			if (sp_righthand != null)
			{
				sp_righthand.transform.position = Righthand.position;
			}
			if (sp_face != null)
			{
				sp_face.transform.position = Face.position;
			}
			//　気溜め中の気力チャージ
			if (ACTORSTATE.ACCUMULATE == act_state && !isDown())
			{
				// Accumulating adds plus_energy of the maximum per second, scaled by the frame
				// time; a downed actor gains nothing.
				float pal = plus_energy * kidame_max * Time.deltaTime;
				addKi( pal, true );
			}
			//　無敵時間計算
			if (0 < invincibletime)
			{
				// Both timers may end slightly below zero; their readers only test whether the
				// value is positive.
				invincibletime -= Time.deltaTime;
			}
			//　必殺技クールタイム計算
			if (0 < spcooltime)
			{
				spcooltime -= Time.deltaTime;
			}
			//　ユーザー用
			if (!npcflg)
			{
				//　必殺技ボタン状態更新
				if(ui != null)ui.setSpecialButton(checkSpecialButton());
				//　気力回復
				if (ACTORSTATE.EVENT != act_state && ACTORSTATE.SP != act_state && ACTORSTATE.WAITSP != act_state && !isDown())
				{
					// Passive regeneration, for the player only, pauses during events, special
					// selection, specials and while down.
					float pal = regeneration_energy * kidame_max * Time.deltaTime;
					addKi( pal, true );
				}
			}
		}
	}

	//==================================================
	//　戦闘中かどうか
	//==================================================
	public bool isBattle()
	{
		// False until setUpBattle has stored a manager.
		if(battlemanager != null)
		{
			return battlemanager.iSBattle();
		}
		return false;
	}

	//==================================================
	//　必殺技ボタン状態取得
	//==================================================
	private bool checkSpecialButton()
	{
		// Both slots are evaluated; the button is lit when either special is equipped and
		// affordable.
		bool b0 = isUseSpecial(0);
		bool b1 = isUseSpecial(1);
		return b0 || b1;
	}

	//==================================================
	//　ジェスチャー必殺技起動条件状態取得
	//==================================================
	public void checkSpecialGesture(string name)
	{
		//　発動可能か調べる
		int no = getSpecial(0);
		// Slot 0 has priority: it fires when equipped, affordable, matching the drawn gesture name
		// and allowed at the opponent's distance mode, and slot 1 is tried only if any of those
		// fails. CallSpecial still only starts the move while this actor waits in WAITSP; when
		// neither slot qualifies the FSM gets CK_NG.
		if (no != 255 && isUseSpecial(0) && special0.checkGesture(name) && special0.checkDistance(targetActorCont.dis_mode))
		{
			CallSpecial(0);
			return;
		}
		no = getSpecial(1);
		if (no != 255 && isUseSpecial(1) && special1.checkGesture(name) && special1.checkDistance(targetActorCont.dis_mode))
		{
			CallSpecial(1);
			return;
		}
		//　ジェスチャー失敗
		ActPfsm.SendEvent("CK_NG");
	}

	//==================================================
	//　NPC思考ルーチン
	//==================================================
	public void AIUpdate()
	{
		//　NPC用
		if (!thinking)
		{
			return;
		}
		// Needs an AI and a running timescale. guardtime is counted down only here, so an actor
		// without ai is never taken out of GUARD by the timer; once it reaches zero ACT_ENDGURAD
		// is sent on every call until the state changes. The AI receives health as a percentage,
		// e.g. 30 of 120 gives 25, which needs initTairyoku to have set a nonzero maximum.
		if (ai != null && 0 < Time.timeScale)
		{
			//　ガード継続時間
			if (ACTORSTATE.GUARD == act_state)
			{
				guardtime -= Time.deltaTime;
				if (guardtime <= 0)
				{
					ActPfsm.SendEvent("ACT_ENDGURAD");
				}
			}
			//　AI思考ルーチン開始
			ai.UpdateThinking(tairyoku_now / tairyoku_max * 100);
		}
	}
	
	//==================================================
	//　気力を増加させる
	//==================================================
	private void addKi(float pal, bool flg = true)
	{
		// Adds, then clamps to kidame_max; flg only decides whether the slider is refreshed.
		kidame_now += pal;
		if (kidame_max < kidame_now)
		{
			kidame_now = kidame_max;
		}
		if(flg)updateKislider();
	}
	
	//==================================================
	//　気力を消費させる
	//==================================================
	public void useKi(float val)
	{
		// Subtracts and floors at 0, so spending more than is held empties the gauge instead of
		// failing; code that must refuse an action checks checkKi first.
		kidame_now -= val;
		if (kidame_now < 0)
		{
			kidame_now = 0;
		}
		updateKislider();
	}
	
	//=============================
	//　気力を確認する
	//=============================
	public bool checkKi(float kiryoku)
	{
		// Strictly greater-than: with exactly 10 ki a cost of 10 is reported as unaffordable.
		return kiryoku < kidame_now;
	}

	//==================================================
	//　通常位置にする
	//==================================================
	private void setNomalPosition()
	{
		// Removes any iTween on the base so a leftover tween cannot move it after the reset, then
		// returns the model to its rest offset: raised by actordata.Height for an NPC, moved 1.1
		// units back on z for the player.
		iTween ite = actorbase.GetComponent<iTween>();
		Object.Destroy(ite);
		actorObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
		if (npcflg)
		{
			actorObject.transform.localPosition = new Vector3(0, actordata.Height, 0);
		}
		else
		{
			actorObject.transform.localPosition = new Vector3(0, 0, -1.1f);
		}
	}

	//==================================================
	//　敵データ決定
	//==================================================
	public void loadEnemyFromPopCount(int count)
	{
		// Swaps in the enemy model for the given spawn count and rewires everything that depends
		// on it: bones, special slots, manager registration, FSM variables, projectile and aura
		// effects, and the AI. battlemanager must already be set by setUpBattle.
		if (actorObject != null)
		{
			//　旧モデルデータの削除
			Object.Destroy(actorObject);
		}
		DbsCommonData tmpdata = DbsCommonData.GetInstance();
		//　データを読み込む
		actordata = DbsCommonData.GetInstance().getNowQuestEnemyData(count);
		//　新モデルを読み取る
		actorObject = tmpdata.getModelData(actordata.FileNo);
		//　新モデルのサイズを整える
		actorObject.transform.parent           = actorbase.transform;
		actorObject.transform.localPosition    = new Vector3(0, 0, 0);
		actorObject.transform.localRotation    = new Quaternion(0, 0, 0, 0);
		
		// The FSM addresses the model through its ActorObject variable, so it must be updated
		// whenever the model instance changes.
		FsmGameObject tmpobj = ActPfsm.FsmVariables.GetFsmGameObject("ActorObject");
		tmpobj.Value = actorObject;
		//　各ボーンセット	
		string buff = "BONE_NULL/BONE_PRG_RESERVE/BONE_RESERVE/BONE_WAIST/BONE_BELLY/BONE_BREAST";
		// Hands and face are found by fixed paths below a shared spine chain; Transform.Find
		// returns null for a missing path, so every model must provide these bone names.
		Lefthand = actorObject.transform.Find(buff + "/BONE_CLAVICLE_L/BONE_SHOULDER_L/BONE_ELBOW_L/BONE_WRIST_L/BONE_EFFECT_L");
		Righthand = actorObject.transform.Find(buff + "/BONE_CLAVICLE_R/BONE_SHOULDER_R/BONE_ELBOW_R/BONE_WRIST_R/BONE_EFFECT_R");
		Face = actorObject.transform.Find(buff + "/BONE_NECK/BONE_HEAD/BONE_FACE");
		//　必殺技のセットバック
		special0 = null;
		// 255 marks an empty slot, leaving that slot's data null.
		if (getSpecial(0) != 255)
		{
			special0 = tmpdata.getSpecialData(getSpecial(0));
		}
		special1 = null;
		if (getSpecial(1) != 255)
		{
			special1 = tmpdata.getSpecialData(getSpecial(1));
		}

		//　戦闘管理モジュールに各データを登録
		battlemanager.setEnemyActor(actorObject);
		battlemanager.setEnemyHeight(actordata.Height);
		battlemanager.setEnemyFace(actordata.FileNo);
		//　Pfsmのデータ登録
		updataEnemyPfsmData();

		//　各種効果データのセット
		kidan_effect = tmpdata.getEffectDataFromID(actordata.KidanStartEffect);
		kidan = tmpdata.getEffectDataFromID(actordata.KidanType);
		chargekidan_effect = tmpdata.getEffectDataFromID(actordata.ChargeKidanStartEffect);
		charge_kidan = tmpdata.getEffectDataFromID(actordata.ChargeKidanType);
		kidame_effect = tmpdata.getEffectDataFromID(actordata.StoreColor);
		// The full-charge effect is taken from the ID one above StoreColor, e.g. StoreColor 40
		// gives 41.
		kidamemax_effect = tmpdata.getEffectDataFromID(actordata.StoreColor+1);
		//　オーラ生成
		auraeffecttop = Instantiate(tmpdata.getEffectDataFromID(actordata.OoraColor)) as GameObject;
		auraeffecttop.transform.parent = actorObject.transform.Find(buff);
		auraeffecttop.transform.localPosition = Vector3.zero;
		auraeffecttop.transform.localScale = Vector3.one;
		auraeffectunder = null;

		//　AIの準備
		if (ai != null)
		{
			// The AI loads its behaviour for the same spawn count.
			ai.Load(count);
		}
	}

	//==================================================
	//　プレイヤーデータ決定
	//==================================================
	public void setPlayer(int modelno)
	{
		// Builds the player's fighter from the shared PlayerData: model, bones and FSM variable as
		// for an enemy, then special slots from the cards in KillCardSetNo, projectile effects,
		// manager registration, tutorial unlock flags, and a full ki gauge.
		if (actorObject != null)
		{
			//　旧モデルデータの削除
			Object.Destroy(actorObject);
		}
		DbsCommonData tmpdata = DbsCommonData.GetInstance();
		//　データを読み込む
		actordata = DbsCommonData.GetInstance().PlayerData;
		//　新モデルを読み取る
		actorObject = tmpdata.getModelData(actordata.FileNo);
		//　新モデルのサイズを整える
		actorObject.transform.parent           = actorbase.transform;
		actorObject.transform.localPosition    = new Vector3(0, 0, 0);
		actorObject.transform.localRotation    = new Quaternion(0, 0, 0, 0);
		FsmGameObject tmpobj = ActPfsm.FsmVariables.GetFsmGameObject("ActorObject");
		tmpobj.Value = actorObject;
		//　各ボーンセット
		string buff = "BONE_NULL/BONE_PRG_RESERVE/BONE_RESERVE/BONE_WAIST/BONE_BELLY/BONE_BREAST";
		Lefthand = actorObject.transform.Find(buff + "/BONE_CLAVICLE_L/BONE_SHOULDER_L/BONE_ELBOW_L/BONE_WRIST_L/BONE_EFFECT_L");
		Righthand = actorObject.transform.Find(buff + "/BONE_CLAVICLE_R/BONE_SHOULDER_R/BONE_ELBOW_R/BONE_WRIST_R/BONE_EFFECT_R");
		Face = actorObject.transform.Find(buff + "/BONE_NECK/BONE_HEAD/BONE_FACE");
		//　仲間にしたキャラデータを獲得する
		actordata.SetSpecial1 = DbsCommonData.GetInstance().KillCardSetNo[0];
		actordata.SetSpecial2 = DbsCommonData.GetInstance().KillCardSetNo[1];
		//　必殺技のセットバック
		special0 = null;
		if (getSpecial(0) != 255)
		{
			special0 = tmpdata.getSpecialData(getSpecial(0));
		}
		special1 = null;
		if (getSpecial(1) != 255)
		{
			special1 = tmpdata.getSpecialData(getSpecial(1));
		}
		//　各種効果データのセット
		kidan_effect = tmpdata.getEffectDataFromID(actordata.KidanStartEffect);
		kidan = tmpdata.getEffectDataFromID(actordata.KidanType);
		chargekidan_effect = tmpdata.getEffectDataFromID(actordata.ChargeKidanStartEffect);
		charge_kidan = tmpdata.getEffectDataFromID(actordata.ChargeKidanType);
		//　戦闘管理モジュールに各データを登録
		battlemanager.setPlayerFace(actordata.FileNo);
		//　Pfsmのデータ登録
		updataPlayerPfsmData();

		//　パワー値の反映
		kidame_max = actordata.Sp;
		kidame_now = actordata.Sp;
		battlemanager.setPlayerActor(actorObject);
		updateKislider();
	}
	
	//==================================================
	//　被弾判定受付
	//==================================================
	public bool Attacked(string vol)
	{
		//　ダメージ発生フラグ
		bool attacked = true;
		// Three figures are prepared because the state branches below choose among them: raw,
		// guarded (Def scaled by defenseval) and unguarded (Def scaled by nodefenseval).
		float damage = 0;
		float damage_def = 0;
		float damage_nodef = 0;
		//　コンボ時のピッチ
		float pitch = 1;
		// vol is "part:type", e.g. "head:comb2" or "smash:smash": part picks the reaction branch
		// and type picks the attacker's power through the opponent's getAttack. Without a colon no
		// damage is computed and all three figures stay 0; the combo branch reads the type field,
		// so input reaching it needs one.
		string[] atackLine = vol.Split(':');
		string attackpart = atackLine[0];
		//　ダメージ算出
		if (1 < atackLine.Length)
		{
			//　ダメージ幅
			float wide = (float)Random.Range(100 - actordata.DamageWide, 100 + actordata.DamageWide) / 100;
			//　命中したかどうか
			if (wide < 1f)
			{
				// A roll under 100 percent marks the hit as weak, which makes an NPC's first combo
				// hit play the light reaction instead of the heavy one. The weak-point bonus is
				// added after this test and does not change it.
				attacked = false;
			}
			if (attackpart.Equals("body") && actordata.WeekPoint == 1)
			{
				// WeekPoint 1 favours body hits and 0 head hits; the bonus adds DamageWeekUp
				// percent, e.g. 20 turns a factor of 1.05 into 1.25.
				wide += (float)actordata.DamageWeekUp / 100;
			}
			else if (attackpart.Equals("head") && actordata.WeekPoint == 0)
			{
				wide += (float)actordata.DamageWeekUp / 100;
			}
			// Power comes from the opponent's controller. Example: power 50, factor 1.05, Def 10
			// gives 52 raw, floor((50-20)*1.05)=31 guarded and floor((50-5)*1.05)=47 unguarded.
			damage = Mathf.FloorToInt(targetActorCont.getAttack(atackLine[1]) * wide);
			damage_def = Mathf.FloorToInt((targetActorCont.getAttack(atackLine[1]) - actordata.Def * defenseval) * wide);
			damage_nodef = Mathf.FloorToInt((targetActorCont.getAttack(atackLine[1]) - actordata.Def * nodefenseval) * wide);
			//　最低限ダメージを1に保つ
			if (damage < 1) damage = 1;
			// When Def outweighs the power the guarded figures go negative, e.g.
			// floor((20-30)*1.0)=-10, and this clamp lifts them to 1.
			if (damage_def < 1) damage_def = 1;
			if (damage_nodef < 1) damage_nodef = 1;
		}
		//　ステート分岐
		if (ACTORSTATE.AVOID == act_state)
		{
			//　回避中は被弾しない
		}
		else if (attackpart.Equals("blow"))
		{
			//　ガード中なら
			if (ACTORSTATE.GUARD == act_state)
			{
				//　ガード吹き飛ばし上書き
				DbsSoundManager.GetInstance().PlaySE(33, 1, false, 1.0f);
				// Heavy attacks (blow, smash, dash, chargekidan) break a guard; the guarded figure
				// is applied with flg true, so a guard break can still report a knockout.
				ActPfsm.SendEvent("ACT_DAMAGE_SMASH");
				Damage(damage_def, true);
				shakeCamera(2.5f, 0.8f);
			}
			//　チャージ回避成功なら
			else if(ckChargeAttack())
			{
				// An actor in a charge-alert state takes no damage from a blow and answers with
				// the fist-fight event.
				ActPfsm.SendEvent("ACT_SP_FISTFIGHT");
			}
			//　通常攻撃なら
			else
			{
				DbsSoundManager.GetInstance().PlaySE(33, 1, false, 1.0f);
				// An unguarded blow always knocks the player back; an NPC uses a separate reaction
				// when hit while in its post-combo ATTACK state.
				Damage(damage);
				//　プレイヤー用
				if (!npcflg)
				{
					ActPfsm.SendEvent("ACT_DAMAGE_SMASH");
					shakeCamera(2.5f, 0.8f);
				}
				//　AI用ガード吹き飛ばし専用
				else if (ACTORSTATE.ATTACK == act_state)
				{
					ActPfsm.SendEvent("ACT_GBLOW");
				}
				//　AI用
				else
				{
					ActPfsm.SendEvent("ACT_BLOW");
				}
			}
		}
		//　たたきつけ系
		else if (attackpart.Equals("smash"))
		{
			//　ガード中なら
			if (ACTORSTATE.GUARD == act_state)
			{
				//　ガード吹き飛ばし上書き
				DbsSoundManager.GetInstance().PlaySE(33, 1, false, 1.0f);
				ActPfsm.SendEvent("ACT_DAMAGE_SMASH");
				Damage(damage_def, true);
				shakeCamera(2.5f, 0.8f);
			}
			else if(ckChargeAttack())
			{
				ActPfsm.SendEvent("ACT_SP_FISTFIGHT");
			}
			//　通常攻撃なら
			else
			{
				DbsSoundManager.GetInstance().PlaySE(33, 1, false, 1.0f);
				ActPfsm.SendEvent("ACT_DAMAGE_SMASH");
				Damage(damage);
				shakeCamera(2.5f, 0.8f);
			}
		}
		//　突進系
		else if (attackpart.Equals("dash"))
		{
			//　ガード中なら
			if (ACTORSTATE.GUARD == act_state)
			{
				//　ガード吹き飛ばし上書き
				DbsSoundManager.GetInstance().PlaySE(33, 1, false, 1.0f);
				ActPfsm.SendEvent("ACT_DAMAGE_SMASH");
				Damage(damage_def, true);
				shakeCamera(2.5f, 0.8f);
			}
			//　通常攻撃なら
			else
			{
				// Unlike blow and smash, dash has no charge-alert exception.
				DbsSoundManager.GetInstance().PlaySE(33, 1, false, 1.0f);
				ActPfsm.SendEvent("ACT_DAMAGE_SMASH");
				Damage(damage);
				shakeCamera(2.5f, 0.8f);
			}
		}
		//　チャージ気弾系
		else if (attackpart.Equals("chargekidan"))
		{
			//　ガード中なら
			if (ACTORSTATE.GUARD == act_state)
			{
				//　ガード吹き飛ばし上書き
				DbsSoundManager.GetInstance().PlaySE(34, 1, false, 1.0f);
				ActPfsm.SendEvent("ACT_DAMAGE_SMASH");
				Damage(damage_def, true);
				shakeCamera(2.5f, 0.8f);
			}
			//　通常攻撃なら
			else
			{
				// Charged shots use the same sound ID as ordinary shots and likewise have no
				// charge-alert exception.
				DbsSoundManager.GetInstance().PlaySE(34, 1, false, 1.0f);
				ActPfsm.SendEvent("ACT_DAMAGE_SMASH");
				Damage(damage);
				shakeCamera(2.5f, 0.8f);
			}
		}
		else if (ACTORSTATE.GUARD == act_state)
		{
			//　通常ガードダメージ
			ActPfsm.SendEvent("ACT_GUARD_DAMAGE");
			DbsSoundManager.GetInstance().PlaySE(37, 1, false, 1.0f);
			//　ガードエフェクト
			actGuardEffect();
			//　被弾時の気力回復
			Damage(damage_def);
			// Light hits on a guard apply the guarded figure, and Damage already adds
			// damage_energy of the maximum for a nonzero hit; this adds guard_energy on top, so
			// with the 0.05 defaults and a 200 maximum a guard gains 10 + 10 = 20 ki.
			addKi(kidame_max * guard_energy);
		}
		else
		{
			if (attackpart.Equals("kidan"))
			{
				DbsSoundManager.GetInstance().PlaySE(34, 1, false, 1.0f);
				// Energy shots play a shot-specific reaction on an NPC and the body reaction on
				// the player, using the unguarded figure.
				if (npcflg)
				{
					ActPfsm.SendEvent("ACT_DAMAGE_KIDAN");
				}
				else
				{
					ActPfsm.SendEvent("ACT_DAMAGE_BODY");
				}
				//　被弾時の気力回復
				Damage(damage_nodef);
			}
			else
			{
				//　モーション名セット
				string tempmotion = "ACT_DAMAGE_BODY";
				//　プレイヤー
				if (!npcflg)
				{
					//　コンボヒットSEのピッチを決める
					if (atackLine[1].Equals("comb1"))
						pitch = combpitch[0];
					else if (atackLine[1].Equals("comb2"))
						pitch = combpitch[1];
					else if (atackLine[1].Equals("comb3"))
						pitch = combpitch[2];
					else if (atackLine[1].Equals("comb4"))
						pitch = combpitch[3];
					else if (atackLine[1].Equals("comb5"))
						pitch = combpitch[4];
				}
				else
				{
					//　最初の殴り
					if (atackLine[1].Equals("comb1"))
					{
						// An NPC's first punch picks its reaction from the damage roll: 100
						// percent or more gives ACT_DAMAGE_HBODY or ACT_DAMAGE_HHEAD with pitch
						// entry 5 or 6; any part other than "body" takes the head variants.
						pitch = combpitch[0];
						if (attackpart.Equals("body"))
						{
							if (attacked)
							{
								tempmotion = "ACT_DAMAGE_HBODY";
								//　体力回復した時のピッチを決める
								pitch = combpitch[5];
							}
							else
							{
								tempmotion = "ACT_DAMAGE_BODY";
							}
						}
						else
						{
							if (attacked)
							{
								tempmotion = "ACT_DAMAGE_HHEAD";
								//　体力回復した時のピッチを決める
								pitch = combpitch[6];
							}
							else
							{
								tempmotion = "ACT_DAMAGE_HEAD";
							}
						}
					}
					//　コンボゲージがあれば
					else if (ui.checkIndicatobject(2))
					{
						//　コンボヒットSEのピッチを決める
						if (atackLine[1].Equals("comb2"))
						{
							pitch = combpitch[1];
							tempmotion = "ACT_DAMAGE_COMB2";
						}
						else if (atackLine[1].Equals("comb3"))
						{
							pitch = combpitch[2];
							tempmotion = "ACT_DAMAGE_COMB3";
						}
						else if (atackLine[1].Equals("comb4"))
						{
							pitch = combpitch[3];
							tempmotion = "ACT_DAMAGE_COMB4";
						}
						else if (atackLine[1].Equals("comb5"))
						{
							pitch = combpitch[4];
							tempmotion = "ACT_DAMAGE_COMB5";
						}
					}
					//　怯まないようにする
					else
					{
						// Follow-up punches react only while indicator 2 is lit; otherwise the NPC
						// ignores the hit through ACT_MISSCOMBO and this returns false, the
						// method's only false return, which Hook_Attack reads as a cancelled
						// combo.
						ActPfsm.SendEvent("ACT_MISSCOMBO");
						return false;
					}
					//　１ヒット目
					if (atackLine[1].Equals("comb1"))
					{
						//　１ヒット待機
						if (invincibletime <= 0)
						{
							// The first punch opens a one-second window. A second comb1 inside it
							// deals no damage.
							invincibletime = 1f;
						}
						//　無敵時間なら
						else
						{
							damage_nodef = 0;
						}
					}
				}
				//　回避入力の制御
				if (npcflg && ckChargeAttack())
				{
					// An NPC in a charge-alert state turns any punch into a miss: the dodge sound
					// plays and no damage, reaction or hit sound follows.
					DbsSoundManager.GetInstance().PlaySE(30, 1, false, 1.0f);
					attackpart = "miss";
				}
				//　ダメージが発生
				if (!attackpart.Equals("miss"))
				{
					//　ヒットサウンド
					DbsSoundManager.GetInstance().PlaySE(32, 1, false, pitch);
					//　モーション再生
					ActPfsm.SendEvent(tempmotion);
					//　被弾時の気力回復
					Damage(damage_nodef);
				}
			}
			//　プレイヤー用カメラ
			if (viewcamera != null)
			{
				// Light hits shake 2 for 0.2 s, against 2.5 for 0.8 s in the heavy branches.
				shakeCamera(2f, 0.2f);
			}
		}
		// Returns true even when the hit was dodged or blocked; attackers test ckGuard, ckAvoid
		// and ckChargeAttack afterwards to learn the outcome.
		return true;
	}

	//==================================================
	//　被弾時画面シェイク
	//==================================================
	public void shakeCamera(float power, float time)
	{
		//　プレイヤー用カメラ
		if (viewcamera != null)
		{
			//　地面の画像も振るわせる
			Hashtable test2 = new Hashtable();
			// Only the actor holding a camera shakes; the ground and the camera shake for the same
			// time and ignore the timescale.
			test2.Add("amount", new Vector3(10, 10, 20));
			test2.Add("time", time);
			test2.Add("islocal", true);
			test2.Add("ignoretimescale",true);
			iTween.ShakePosition(groundobject, test2);
			
			Hashtable test3= new Hashtable();
			test3.Add("amount", new Vector3(0.05f, 0.05f, 0));
			test3.Add("time", time);
			test3.Add("islocal", true);
			test3.Add("ignoretimescale",true);
			// Only the camera tween reports completion, so endShake re-centres both objects and
			// relies on both tweens sharing one duration.
			test3.Add("oncompletetarget", this.gameObject);
			test3.Add("oncomplete", "endShake");
			iTween.ShakePosition(viewcamera, test3);
			battlemanager.StartEventEffect("DAMAGE");
		}
	}

	//iTweenのカメラのみの振動	oncompletedでは名前指定のためここで吸収する
	private void endShake()
	{
		// Both objects return to their local origin, so their rest positions must be zero relative
		// to their parents.
		viewcamera.transform.localPosition = new Vector3();
		groundobject.transform.localPosition = new Vector3();
	}

	//==================================================
	//　気弾到達時の挙動
	//==================================================
	public void attackTarget(string parts, Vector3 pos)
	{
		//　気弾攻撃データ記録
		if (ACTORSTATE.WAITATTACK == act_state)
		{
			// Records where the player's shot or punch connected and advances the FSM while
			// waiting to attack or charging at any level; Attack and Charge_Attack read
			// attackparts and attackpos later. During a dodge the data is still recorded, with
			// only a dodge sound and no event.
			attackparts = parts;
			attackpos = pos;
			ActPfsm.SendEvent("ACT_ATTACK");
		}
		//　チャージ攻撃データ記録
		else if (ACTORSTATE.CHARGELOOP == act_state || ACTORSTATE.CHARGELOOP1 == act_state || ACTORSTATE.CHARGELOOP2 == act_state)
		{
			attackparts = parts;
			attackpos = pos;
			ActPfsm.SendEvent("ACT_ATTACK");
		}
		//　射撃回避成功
		else if (ckAvoid())
		{
			attackparts = parts;
			attackpos = pos;
			DbsSoundManager.GetInstance().PlaySE(30, 1, false, 1.0f);
		}
	}

	//==================================================
	//　必殺待機
	//==================================================
	private void startAttack()
	{
		ActPfsm.SendEvent("ACT_WAITATTACK");
	}

	//==================================================
	//　気弾攻撃待機
	//==================================================
	private void waitloopAttack()
	{
		// Entering WAITATTACK is what lets attackTarget accept hit data; the manager is notified
		// through startCharge.
		act_state = ACTORSTATE.WAITATTACK;
		battlemanager.startCharge();
	}
	//==================================================
	//　気弾解放
	//==================================================
	private void dischargeAttack()
	{
		// Close range answers with a punch, anything else with a shot; the distance is asked of
		// the opponent, which for an NPC opponent is its own dis_mode.
		if (targetActorCont.getDistance() == DbsActorHeader.DistanceMode.NEAR)
		{
			ActPfsm.SendEvent("ACT_ATTACK");
		}
		else
		{
			ActPfsm.SendEvent("ACT_KIDAN");
		}
	}

	//==================================================
	//　エフェクトを除去し状態リセット
	//==================================================
	private void resetEffect()
	{
		// resetEffect also drops the state to STAND while delEffect only removes the charge
		// effect; choose by whether the current state must survive.
		act_state = ACTORSTATE.STAND;
		if (tmpcharge != null)
		{
			Object.Destroy(tmpcharge);
		}
	}

	//==================================================
	//　エフェクトを除去のみ
	//==================================================
	private void delEffect()
	{
		if (tmpcharge != null)
		{
			Object.Destroy(tmpcharge);
		}
	}

	//==================================================
	//　必殺技チャージキャンセル
	//==================================================
	private void releaseCharge()
	{
		// Cancels the charge in the FSM and clears both the state and the charge effect;
		// Charge_Attack and Hook_Attack run it before resolving their hit.
		ActPfsm.SendEvent("ACT_RELEASECHARGE");
		act_state = ACTORSTATE.STAND;
		Object.Destroy(tmpcharge);
	}

	//==================================================
	// AI必殺技受付
	//==================================================
	private void check_AttackRash()
	{
		if (npcflg)
		{
			// Each continuation is a fresh 0 to 99 roll judged by the AI against the current chain
			// length; an accepted link lengthens the chain by one, and FINISHED ends it.
			int ran = Random.Range(0, 100);
			if (ai.checkCombo(combocount, ran))
			{
				ActPfsm.SendEvent("ACT_COMBOATTACK");
				combocount++;
			}
			else
			{
				ActPfsm.SendEvent("FINISHED");
			}
		}
	}

	//==================================================
	//　コンボ開始
	//==================================================
	private void setStateAttack()
	{
		// Entering ATTACK restarts the chain count; an NPC hit by a blow while in ATTACK uses the
		// ACT_GBLOW reaction.
		combocount = 0;
		act_state = ACTORSTATE.ATTACK;
	}

	//==================================================
	//　連撃終了
	//==================================================
	private void endAttack()
	{
		act_state = ACTORSTATE.STAND;
	}

	//==================================================
	//　コンボは必殺技から
	//==================================================
	private void Action_Attack()
	{
		ActPfsm.SendEvent("ACT_ATTACK");
	}

	//==================================================
	//　右左右コンボ用
	//==================================================
	private void PunchAnim(int cmb)
	{
		// Even combo numbers punch with the left, odd ones with the right: 1 right, 2 left, 3
		// right.
		battlemanager.PunchObject((cmb % 2 == 0) ? "left" : "right");
	}

	//==================================================
	//　上爆弾コンボ用
	//==================================================
	private void HookAnim(string parts)
	{
		battlemanager.HookObject(parts);
	}

	//==================================================
	//　拳当たり演出
	//==================================================
	private void Attack(int cmb)
	{
		// An NPC always strikes "body:combN"; the opponent's state after Attacked picks the
		// follow-up, and a block, dodge or charge alert each send ACT_GUARDATTACK so no aerial
		// combo continues. Hits after the first pop the combo counter.
		if (npcflg)
		{
			targetActorCont.Attacked("body:comb" + cmb);
			//　被弾したほうから楯判定
			if (targetActorCont.ckGuard())
			{
				//　楯成功において空中コンボ不可能にする
				ActPfsm.SendEvent("ACT_GUARDATTACK");
			}
			else if (targetActorCont.ckAvoid())
			{
				//　回避成功において空中コンボ不可能にする
				ActPfsm.SendEvent("ACT_GUARDATTACK");
			}
			else if (targetActorCont.ckChargeAttack())
			{
				//　前方攻撃回避成功においては同様に空中コンボ不可能にする
				ActPfsm.SendEvent("ACT_GUARDATTACK");
			}
			//　対象がひるみモーションできないならコンボ文字だけにする
			else if (1 < cmb)
			{
				battlemanager.popCombDisplay(cmb, playername); 
			}
		}
		else
		{
			//　攻撃が成功した
			if (attackparts != null && !attackparts.Equals("miss"))
			{
				//　空中攻撃以外
				if(cmb < 2)
				{
					// The player forwards the part recorded by attackTarget, e.g. "head:comb1".
					// Hits 0 and 1 go straight through; from hit 2 on, indicator 2 must be lit,
					// otherwise the opponent's combo count is reset and the punch misses.
					targetActorCont.Attacked(attackparts + ":comb" + cmb);
					//　相手がガード中
					if (targetActorCont.ckGuard())
					{
						//　楯成功において空中コンボ不可能にする
						ActPfsm.SendEvent("ACT_GUARDATTACK");
						// The block and hit effects appear at the recorded contact point
						// attackpos.
						battlemanager.popGuardObject(attackpos);
					}
					//　ダメージが有効か
					else if (targetActorCont.ckChargeAttack())
					{
						ActPfsm.SendEvent("ACT_GUARDATTACK");
					}
					//　避けられている
					else if (targetActorCont.ckAvoid())
					{
						//　拳回避演出
						ActPfsm.SendEvent("ACT_MISSATTACK");
					}
					//　拳命中
					else
					{
						//　被弾演出
						battlemanager.popHitObject(attackpos);
						ActPfsm.SendEvent("ACT_COMBO");
					}
				}
				else
				{
					//　不正な連打を繰り返していない
					if (ui.checkIndicatobject(2))
					{
						targetActorCont.Attacked(attackparts + ":comb" + cmb);
						//　相手がガード中
						if (targetActorCont.ckGuard())
						{
							//　楯成功において空中コンボ不可能にする
							ActPfsm.SendEvent("ACT_GUARDATTACK");
							battlemanager.popGuardObject(attackpos);
						}
						//　ダメージが有効か
						else if (targetActorCont.ckChargeAttack())
						{
							ActPfsm.SendEvent("ACT_GUARDATTACK");
						}
						//　避けられている
						else if (targetActorCont.ckAvoid())
						{
							//　拳回避演出
							ActPfsm.SendEvent("ACT_MISSATTACK");
						}
						//　拳命中
						else
						{
							//　被弾演出
							ActPfsm.SendEvent("ACT_COMBO");
							battlemanager.popHitObject(attackpos);
							battlemanager.popCombDisplay(cmb, playername);
						}
					}
					else
					{
						//　連打リセット
						targetActorCont.missCombo();
						//　拳回避演出
						ActPfsm.SendEvent("ACT_MISSATTACK");
					}
				}
			}
			else
			{
				// With no recorded part, or "miss", the punch whiffed: dodge sound and miss
				// reaction.
				DbsSoundManager.GetInstance().PlaySE(30, 1, false, 1.0f);
				ActPfsm.SendEvent("ACT_MISSATTACK");
			}
		}
	}
	//==================================================
	//　コンボのリセットの命令(攻撃切り替え系のスキルが当たった場合に外部に投げる)
	//==================================================
	public void resetCombo()
	{
		// Only an NPC forwards this, resetting its opponent's FSM combo count.
		if (npcflg)
		{
			targetActorCont.missCombo();
		}
	}

	//　地面を殴る攻撃のとき
	public void missCombo()
	{
		// Writes 1 to the FSM variable ComboCount when the FSM defines it; this is separate from
		// the class field combocount.
		FsmInt combocount = ActPfsm.FsmVariables.GetFsmInt("ComboCount");
		if(combocount != null)combocount.Value = 1;
	}
	//==================================================
	//　チャージ気弾攻撃
	//==================================================
	private void Charge_Attack(string lv)
	{
		// lv serves as both part and type, e.g. "smash" sends "smash:smash", so the opponent takes
		// the smash branch and power from ChargeAttack1. An NPC always connects; the player
		// connects only when attackTarget recorded a part other than "miss", and no hit effect
		// shows if the opponent was dodging.
		releaseCharge();
		//　敵攻撃当たり
		if (npcflg == true)
		{
			targetActorCont.Attacked(lv + ":" + lv);
		}
		//　アイテム攻撃当たり
		else 
		{
			if (attackparts != null && !attackparts.Equals("miss"))
			{
				targetActorCont.Attacked(lv + ":" + lv);
				//　回避された場合は何もしない
				if (targetActorCont.ckAvoid())
				{

				}
				//　拳命中
				else
				{
					//　被弾演出
					battlemanager.popHitObject(attackpos);
				}
			}
			else
			{
				//　攻撃回避演出
				ActPfsm.SendEvent("ACT_MISSATTACK");
			}
		}
	}

	//==================================================
	//　爆弾拳当たり演出
	//==================================================
	private void Hook_Attack(int cmb)
	{
		//　必殺技チャージをリリース
		releaseCharge();
		//　ダメージ算出
		bool flg = targetActorCont.Attacked("body:comb" + cmb);
		//　楯で抑える
		if (targetActorCont.ckGuard())
		{
			// A guard and a charge alert both end with the hook guard effect; a dodge ends with
			// the miss reaction.
			ActPfsm.SendEvent("ACT_GUARDATTACK");
			battlemanager.popHookGuardObject();
		}
		//　回避される
		else if (targetActorCont.ckAvoid())
		{
			//　回避演出
			ActPfsm.SendEvent("ACT_MISSATTACK");
		}
		//　気弾待機中にブロックを抜ける
		else if (targetActorCont.ckChargeAttack())
		{
			ActPfsm.SendEvent("ACT_GUARDATTACK");
			battlemanager.popHookGuardObject();
		}
		else if (1 < cmb)
		{
			//　攻撃成功
			if (flg)
			{
				// From the second hook on, a false result from Attacked (the NPC's ACT_MISSCOMBO
				// path) turns the hit into a miss; the first hook always counts as a hit here.
				battlemanager.popHitHookObject();
				battlemanager.popCombDisplay(cmb, playername);
				ActPfsm.SendEvent("ACT_COMBO");
			}
			//　無効化される
			else
			{
				ActPfsm.SendEvent("ACT_MISSATTACK");
			}
		}
		else
		{
			battlemanager.popHitHookObject();
			ActPfsm.SendEvent("ACT_COMBO");
		}
	}

	//==================================================
	//　AI専用必殺ルール
	//==================================================
	private void Action_ChargeAttack()
	{
		// ChargeAttack1Probability is a percentage: with 30, rolls 0 to 29 out of 0 to 99 give the
		// first charge attack and the rest the second.
		int ran = Random.Range(0, 100);
		//　攻撃1が発生する確率よりも小さな値なら
		if (ran < actordata.ChargeAttack1Probability)
		{
			ActPfsm.SendEvent("ACT_CHARGE_ATTACK");
		}
		else
		{
			ActPfsm.SendEvent("ACT_CHARGE2_ATTACK");
		}
	}

	//==================================================
	//　チャージ攻撃警戒状態チェック
	//==================================================
	public bool ckChargeAttack()
	{
		// True in the charge-attack, charge-avoid and charge-just states and the two higher charge
		// loops; the basic CHARGELOOP is not included. The non-short-circuit | on bools gives the
		// same result as ||.
		return act_state == ACTORSTATE.CHARGEATTACK | act_state == ACTORSTATE.CHARGELOOP1 | act_state == ACTORSTATE.CHARGELOOP2
			 | act_state == ACTORSTATE.CHARGEATTACKAVOID | act_state == ACTORSTATE.CHARGEATTACKJUST;
	}

	//==================================================
	//　チャージ攻撃回避モーション
	//==================================================
	private void startChargeInvincible()
	{
		act_state = ACTORSTATE.CHARGEATTACK;
	}

	//==================================================
	//　状態がチャージ連打を受け付ける
	//==================================================
	private bool checkChargeAvoid()
	{
		// Swipe tests indicator 0 for a normal step and indicator 1 for the just avoid.
		return ui.checkIndicatobject(0);
	}

	//==================================================
	//　状態がチャージ回避中
	//==================================================
	private bool checkJustChargeAvoid()
	{
		return ui.checkIndicatobject(1);
	}

	//==================================================
	//　チャージ攻撃中状態
	//==================================================
	private void chargeStart(int type)
	{
		// An NPC only changes state: 1 gives CHARGELOOP1, 2 CHARGEATTACKAVOID, 3 CHARGEATTACKJUST.
		// The player steps through sizes 0 to 2, destroying the previous effect before creating
		// the next and placing it at chargePos.
		if (npcflg)
		{
			if (type == 1)
			{
				act_state = ACTORSTATE.CHARGELOOP1;
			}
			else if (type == 2)
			{
				act_state = ACTORSTATE.CHARGEATTACKAVOID;
			}
			else if (type == 3)
			{
				act_state = ACTORSTATE.CHARGEATTACKJUST;
			}
		}
		else
		{
			if (type == 0)
			{
				act_state = ACTORSTATE.CHARGELOOP;
				tmpcharge = Instantiate(chargeS_effect) as GameObject;
			}
			else if (type == 1)
			{
				act_state = ACTORSTATE.CHARGELOOP1;
				Destroy(tmpcharge);
				tmpcharge = Instantiate(chargeM_effect) as GameObject;
			}
			else if (type == 2)
			{
				act_state = ACTORSTATE.CHARGELOOP2;
				Destroy(tmpcharge);
				tmpcharge = Instantiate(chargeL_effect) as GameObject;
			}
			tmpcharge.transform.parent = chargePos;
			tmpcharge.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	//==================================================
	//　必殺技システム起動
	//==================================================
	private void ChangeModeSpecial()
	{
		ActPfsm.SendEvent("CK_SPECIAL");
	}

	//==================================================
	//　プレイヤー用アクション
	//==================================================
	private void StartSelectSpecial()
	{
		// The player gets the special window and "sp" input only while a battle runs; WAITSP is
		// set for both sides and is what checkStart_Special requires.
		if (!npcflg)
		{
			if (battlemanager.iSBattle())
			{
				ui.setSpecialWindow();
				battlemanager.ChangeInput("sp");
			}
		}
		act_state = ACTORSTATE.WAITSP;
	}

	//==================================================
	//　プレイヤー用アクション
	//==================================================
	private void EndSelectSpecial()
	{
		if (!npcflg)
		{
			ui.setBattleWindow(checkSpecialButton());
			battlemanager.ChangeInput("nomal");
		}
		act_state = ACTORSTATE.STAND;
	}

	//==================================================
	//　プレイヤー用アクション
	//==================================================
	private void MissSelectSpecial()
	{
		// Shows the FAIL effect before the same cleanup as a normal end of selection.
		battlemanager.StartEventEffect("FAIL");
		EndSelectSpecial();
	}

	//==================================================
	//　自キャラ回避挙動
	//==================================================
	public void Swipe(string parts)
	{
		//　左回避
		if (parts.Equals("left"))
		{
			//　ジャストアボイドなら
			if (ui.checkIndicatobject(1) && checkKi(100))
			{
				//　移動中の場合ダッシュ版のジャストアボイド
				if(targetActorCont.isDash())
				{
					// The just avoid needs indicator 1 and more than 100 ki, since checkKi is
					// strict; it uses the dash variant while the opponent is dashing.
					ActPfsm.SendEvent("ACT_JUSTAVOIDDASH");
				}
				//　通常のジャストアボイド
				else
				{
					ActPfsm.SendEvent("ACT_JUSTAVOID");
				}
			}
			//　通常回避なら
			else if (ui.checkIndicatobject(0) || ui.checkIndicatobject(1))
			{
				//　ジャスト回避を使用したが気力が足りなかった場合
				if (ui.checkIndicatobject(1) && !checkKi(100))
				{
					// In the just window without enough ki the swipe falls back to a normal step
					// and shows the empty-energy effect.
					battlemanager.StartEventEffect("ENERGYEMPTY");
				}
				if(targetActorCont.isDash())
				{
					ActPfsm.SendEvent("ACT_AVOIDDASH_LEFT");
				}
				else
				{
					ActPfsm.SendEvent("ACT_STEP_LEFT");
				}
			}
			else
			{
				// Outside both windows the FSM receives ACT_SWIPE_LEFT instead of a step.
				ActPfsm.SendEvent("ACT_SWIPE_LEFT");
			}
		}
		else if (parts.Equals("right"))
		{
			//　ジャストアボイドなら
			if (ui.checkIndicatobject(1) && checkKi(100))
			{
				//　移動中の場合ダッシュ版のジャストアボイド
				if(targetActorCont.isDash())
				{
					ActPfsm.SendEvent("ACT_JUSTAVOIDDASH");
				}
				//　通常のジャストアボイド
				else
				{
					ActPfsm.SendEvent("ACT_JUSTAVOID");
				}
			}
			//　通常回避なら
			else if (ui.checkIndicatobject(0) || ui.checkIndicatobject(1))
			{
				//　ジャスト回避を使用したが気力が足りなかった場合
				if (ui.checkIndicatobject(1) && !checkKi(100))
				{
					battlemanager.StartEventEffect("ENERGYEMPTY");
				}
				if(targetActorCont.isDash())
				{
					ActPfsm.SendEvent("ACT_AVOIDDASH_RIGHT");
				}
				else
				{
					ActPfsm.SendEvent("ACT_STEP_RIGHT");
				}
			}
			//　通常回避
			else
			{
				// Mirrors the left branch; parts other than "left" and "right" send no event.
				ActPfsm.SendEvent("ACT_SWIPE_RIGHT");
			}
		}
	}
	private void checkAvoidType()
	{
		// Always sends the left swipe, whatever the state.
		ActPfsm.SendEvent("ACT_SWIPE_LEFT");
	}

	//==================================================
	//　必殺技呼び出し
	//==================================================
	private void CallSpecial(int no)
	{
		// Turns a slot index into the equipped special ID; an empty slot (255) does nothing.
		int subno = getSpecial(no);
		if (subno != 255)
		{
			checkStart_Special(subno);
		}
	}

	//==================================================
	//　反射の実行
	//==================================================
	private void Repel()
	{
		ActPfsm.SendEvent("ACT_REPEL_WAIT");
	}

	//==================================================
	//　反射起動
	//==================================================
	private void startRepel(string parts)
	{
		// "none" enters REPEL without animation and leaves repelright as it was; any other value
		// counts as left unless it is "right".
		act_state = ACTORSTATE.REPEL;
		if (!parts.Equals("none"))
		{
			battlemanager.startRepelAnim(parts);
			repelright = parts.Equals("right");
		}
	}

	//==================================================
	//　反射手識別
	//==================================================
	public bool isRepelRight()
	{
		return repelright;
	}

	//==================================================
	//　反射終了
	//==================================================
	private void endRepel()
	{
		act_state = ACTORSTATE.STAND;
	}

	//==================================================
	//　反射状態識別
	//==================================================
	public bool ckRepel()
	{
		return act_state == ACTORSTATE.REPEL;
	}
	
	//==================================================
	//　ステップ命令
	//==================================================
	private void Step(string vec)
	{
		// Only "left" and "right" send an event.
		if (vec.Equals("left"))
		{
			ActPfsm.SendEvent("ACT_STEP_LEFT");
		}
		else if (vec.Equals("right"))
		{
			ActPfsm.SendEvent("ACT_STEP_RIGHT");
		}
	}

	//==================================================
	//　回避当たり判定起動
	//==================================================
	private void Avoid()
	{
		// While in AVOID, Attacked ignores every hit and attackTarget records shots as dodged.
		act_state = ACTORSTATE.AVOID;
	}

	//==================================================
	//　回避当たり判定終了
	//==================================================
	private void endAvoid()
	{
		act_state = ACTORSTATE.STAND;
	}

	//==================================================
	//　回避状態確認
	//==================================================
	public bool ckAvoid()
	{
		return act_state == ACTORSTATE.AVOID;
	}



	//==================================================
	//　ガード処理(手動・自動両用)
	//==================================================
	public void Action_Guard()
	{
		ActPfsm.SendEvent("ACT_GURAD");
	}

	//==================================================
	//　ガード終了命令
	//==================================================
	private void endGuard()
	{
		ActPfsm.SendEvent("ACT_ENDGURAD");
	}

	//==================================================
	//　特殊ガードのけぞり終了
	//==================================================
	private void endProc_GuardCrash()
	{
		// Leaves the guard-crash reaction and shows GUARDCRASH on the player's UI.
		act_state = ACTORSTATE.STAND;
		if(!npcflg && ui != null)
		{
			ui.StartEventEffect("GUARDCRASH");
		}
	}

	//==================================================
	//　ガード継続時間セット
	//==================================================
	private void Proc_Guard()
	{
		// resetEffect clears any charge effect before GUARD is set, and guardtime is loaded from
		// actordata.GardTime for AIUpdate to count down.
		resetEffect();
		act_state = ACTORSTATE.GUARD;
		guardtime = actordata.GardTime;
		//　楯オブジェクト起動
		activeGuardObject(true);
	}

	//==================================================
	//　ガード継続時間終了(ガード持続時間ガード中でも行う要求)
	//==================================================
	private void endProc_Guard()
	{
		act_state = ACTORSTATE.STAND;
		//　楯オブジェクト停止
		activeGuardObject(false);
	}

	//==================================================
	//　自動ガードチェック
	//==================================================
	public bool checkAutoGuard(string type)
	{
		//攻撃被弾時の判定
		if (type.Equals("attack"))
		{
			// Each type is a percent chance from actordata, e.g. AutoDef 40 guards on 40 of 100
			// rolls; auto dodges always step right. A successful "repel" roll still returns false
			// unless the FSM is in Stand_Wait, and unknown types return false.
			if (Random.Range(0, 100) < actordata.AutoDef)
			{
				//　ガード実行
				Action_Guard();
				return true;
			}
		}
		//チャージ攻撃被弾時の判定
		else if (type.Equals("charge"))
		{
			if (Random.Range(0, 100) < actordata.AutoAvoid)
			{
				//　ステップ
				Step("right");
				return true;
			}
		}
		//　気弾反射中の判定
		else if (type.Equals("repel"))
		{
			if (Random.Range(0, 100) < actordata.AutoKidanPlay)
			{
				if(ActPfsm.ActiveStateName.Equals("Stand_Wait"))
				{
					ActPfsm.SendEvent("ACT_REPEL");
					return true;
				}
			}
		}
		return false;
	}

	//==================================================
	//　ガード中判定
	//==================================================
	public bool ckGuard()
	{
		return ACTORSTATE.GUARD == act_state;
	}

	//==================================================
	//　ガードオブジェクト起動(今んとこ版)
	//==================================================
	public void activeGuardObject(bool flg)
	{
		// Only the player shows guard start and end effects; for an NPC this does nothing.
		if(!npcflg)
		{
			if (flg)
			{
				battlemanager.StartEventEffect("GUARD");
			}
			else
			{
				battlemanager.StartEventEffect("GUARDEND");
			}
		}
	}

	//==================================================
	//　ガード成功エフェクト実行
	//==================================================
	public void actGuardEffect()
	{
		if (guardnear_effect != null)
		{
			// Spawns a guard-success effect at guard_pos; this class keeps no reference to the
			// instance.
			GameObject tmpGuardEffect = Instantiate(guardnear_effect) as GameObject;
			tmpGuardEffect.transform.position = guard_pos.transform.position;
		}
	}

	//==================================================
	//　気力溜め命令
	//==================================================
	public void Accumulate()
	{
		ActPfsm.SendEvent("ACT_ACCUMULATE");
	}

	//==================================================
	//　気力溜めエフェクト開始
	//==================================================
	private void startAccumulateEffect()
	{
		// The loop effect is parented to kidame_pos with unit scale so it follows the model;
		// sp_obj_kidame holds it for finishAccumulateEffect and the other cleanup paths.
		if (kidame_effect != null)
		{
			sp_obj_kidame = Instantiate(kidame_effect) as GameObject;
			sp_obj_kidame.transform.parent			= kidame_pos.transform;
			sp_obj_kidame.transform.localPosition	= new Vector3(0, 0, 0);
			sp_obj_kidame.transform.localRotation   = new Quaternion(0, 0, 0, 0);
			sp_obj_kidame.transform.localScale 		= new Vector3(1, 1, 1);
		}
	}

	//==================================================
	//　気力溜め判定開始
	//==================================================
	private void startAccumulate()
	{
		//　気力溜めエフェクト開始
		startAccumulateEffect();
		//　気力溜め状態へ移行
		act_state = ACTORSTATE.ACCUMULATE;
	}

	//==================================================
	//　気力溜め終了命令
	//==================================================
	private void endAccumulate()
	{
		ActPfsm.SendEvent("ACT_ENDACCUMULATE");
	}
	
	//==================================================
	//　気力溜めエフェクト終了
	//==================================================
	private void finishAccumulateEffect()
	{
		// Replaces the loop effect with a one-shot full-charge effect destroyed after 0.5 s,
		// reusing the same field.
		Object.Destroy(sp_obj_kidame);
		//　終了エフェクト発生
		if (kidamemax_effect != null)
		{
			sp_obj_kidame = Instantiate(kidamemax_effect) as GameObject;
			sp_obj_kidame.transform.parent = kidame_pos.transform;
			sp_obj_kidame.transform.localPosition	= new Vector3(0, 0, 0);
			Object.Destroy(sp_obj_kidame, 0.5f);
		}
	}

	//==================================================
	//　気力溜め終了処理
	//==================================================
	private void finishAccumulate()
	{
		// Leaving ACCUMULATE stops the per-frame ki charge in Update.
		act_state = ACTORSTATE.STAND;
		//　気力溜めエフェクト終了
		finishAccumulateEffect();
	}

	//==================================================
	//　発動生成エフェクトを生成(右手・左手・頭)
	//==================================================
	private void SpChage()
	{
		// EffectBoon picks the anchor: 0 right hand, 1 left hand, 2 face. The new effect is moved
		// by Translate to the bone's position and turned to this object's rotation, and Update
		// then keeps it on the bone.
		if(sp1 != null)
		{
			if (usespecialdata.EffectBoon == 0)
			{
				sp_righthand = Instantiate(sp1) as GameObject;
				sp_righthand.transform.Translate(Righthand.position);
				sp_righthand.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
			}
			else if (usespecialdata.EffectBoon == 1)
			{
				sp_lefthand = Instantiate(sp1) as GameObject;
				sp_lefthand.transform.Translate(Lefthand.position);
				sp_lefthand.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
			}
			else if (usespecialdata.EffectBoon == 2)
			{
				sp_face = Instantiate(sp1) as GameObject;
				sp_face.transform.Translate(Face.position);
				sp_face.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
			}
		}
	}

	//==================================================
	//　必殺エフェクトを生成(右手・左手・口)
	//==================================================
	private void SpFire()
	{
        // Uses the same anchor choice as SpChage, but Update does not keep this effect on the
        // bone. A DdsEffKamehamehaBall on it or a child is told to fire.
        if (sp2 != null)
        {
            if (usespecialdata.EffectBoon == 0)
            {
                sp_obj_fire = Instantiate(sp2) as GameObject;
                sp_obj_fire.transform.Translate(Righthand.position);
                sp_obj_fire.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
            }
            else if (usespecialdata.EffectBoon == 1)
            {
                sp_obj_fire = Instantiate(sp2) as GameObject;
                sp_obj_fire.transform.Translate(Lefthand.position);
                sp_obj_fire.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
            }
            else if (usespecialdata.EffectBoon == 2)
            {
                sp_obj_fire = Instantiate(sp2) as GameObject;
                sp_obj_fire.transform.Translate(Face.position);
                sp_obj_fire.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
            }
            DdsEffKamehamehaBall tmpdata = sp_obj_fire.GetComponentInChildren<DdsEffKamehamehaBall>();
            if (tmpdata != null)
            {
                tmpdata.actFire();
            }
        }
	}

	//==================================================
	//　気弾起動命令
	//==================================================
	public void EnergyAttack()
	{
		// Both shot commands reset the chain count.
		homingshotflg = true;
		ActPfsm.SendEvent("ACT_KIDAN");
		combocount = 0;
	}

	//==================================================
	//　移動間合い切れ気弾起動命令
	//==================================================
	public void EnergyMissAttack(Vector3 pos)
	{
		homingshotflg = false;
		shotPos = pos;
		ActPfsm.SendEvent("ACT_KIDAN");
		combocount = 0;
	}

	//==================================================
	//　チャージ気弾起動命令
	//==================================================
	private void Action_Charge_Kidan()
	{
		ActPfsm.SendEvent("ACT_CHARGE_KIDAN");
	}

	//==================================================
	//　離れる命令
	//==================================================
	private void Escape_Area(string parts)
	{
		if (parts.Equals("far"))
		{
			ActPfsm.SendEvent("ACT_MOVE_FAR");
		}
		else if (parts.Equals("near"))
		{
			ActPfsm.SendEvent("ACT_MOVE_NEAR");
		}
	}

	//==================================================
	//　攻撃用フラグ設定継続
	//==================================================
	private void setUpDistance(string parts)
	{
		// Moving far also resets actionline so check_LineMove starts from pattern 0; the mode is
		// passed to the AI, so ai must be set.
		if (parts.Equals("far"))
		{
			dis_mode = DbsActorHeader.DistanceMode.FAR;
			actionline = 0;
		}
		else if (parts.Equals("near"))
		{
			dis_mode = DbsActorHeader.DistanceMode.NEAR;
		}
		ai.setDistance(dis_mode);
	}

	//==================================================
	//　気弾命令
	//==================================================
	private void Action_Kidan()
	{
		ActPfsm.SendEvent("ACT_KIDAN");
		combocount = 0;
	}

	// AI気弾受付
	private void check_KidanRash()
	{
		// The roll is taken for the player too, but only an NPC can chain another shot.
		int ran = Random.Range(0, 100);
		//　ＡＩ発動
		if (npcflg && ai.checkCombo(combocount, ran))
		{
			ActPfsm.SendEvent("ACT_KIDAN");
			combocount++;
		}
	}

	//==================================================
	//　気弾処理
	//==================================================
	private void Action_RashKidan(string parts)
	{
		// A hand flash shows for 1 s even without ki. The player needs more than kidan_energy to
		// fire and otherwise only sees ENERGYEMPTY; an NPC always fires. Shots go under the
		// manager's kidanlist, and the manager receives the shot's hitcol through setMissCollider.
		GameObject kidan_obj = null;
		//　手エフェクト生成
		if (parts.Equals("right"))
		{
			sp_righthand = Instantiate(kidan_effect) as GameObject;
			sp_righthand.transform.Translate(Righthand.position);
			sp_righthand.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
			Destroy(sp_righthand, 1);
		}
		else if (parts.Equals("left"))
		{
			sp_lefthand = Instantiate(kidan_effect) as GameObject;
			sp_lefthand.transform.Translate(Lefthand.position);
			sp_lefthand.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
			Destroy(sp_lefthand, 1);
		}
		if (!npcflg)
		{
			//　生成気弾系の気力を持っていない
			if (!checkKi(kidan_energy))
			{
				ui.StartEventEffect("ENERGYEMPTY");
			}
		}
		//　生成気弾系の気力を持っている時か、NPCのときは生成
		if (checkKi(kidan_energy) || npcflg)
		{
			if (parts.Equals("right"))
			{
				kidan_obj = Instantiate(kidan) as GameObject;
				//　発射座標を右手に設定
				kidan_obj.transform.position    = Righthand.position;
				kidan_obj.transform.rotation    = Righthand.rotation;
			}
			else if (parts.Equals("left"))
			{
				kidan_obj = Instantiate(kidan) as GameObject;
				//　発射座標を左手に設定
				kidan_obj.transform.position    = Lefthand.position;
				kidan_obj.transform.rotation    = Lefthand.rotation;
			}
			
			//　射撃完了時の移動状態によって追尾か狙い撃つかを選別する
			if (kidan_obj != null)
			{
				kidan_obj.transform.parent = battlemanager.kidanlist.transform;
				DdsEffFireBall effdata = kidan_obj.GetComponent<DdsEffFireBall>();
				// NPC shots always home on the opponent's target object; player shots home only
				// after EnergyAttack and otherwise fly to the stored point.
				if (homingshotflg || npcflg)
				{
					//　敵追尾
					effdata.setTarget(targetActorCont.mytargetObject.transform, playername);
				}
				else
				{
					//　敵位置を狙って飛ばす
					effdata.setTargetPos(shotPos, playername);
				}
				battlemanager.setMissCollider(effdata.hitcol, playername);
			}
			//　気力消費
			useKi(kidan_energy);
		}
		//　効果音再生
		if (kidan_obj != null)
		{
			// The launch sound plays only when a projectile was created.
			DbsSoundManager.GetInstance().PlaySE(39, 1, false, 1.0f);
		}
	}

	//==================================================
	//　チャージ気弾処理
	//==================================================
	private void Action_ChargeKidan(string parts)
	{
		// Clears the charge effect and returns to STAND first. The charged projectile is created
		// before the hand is checked and always homes.
		resetEffect();
		//　弾生成
		GameObject kidan_obj = null;

		//　手エフェクト生成
		if (parts.Equals("right"))
		{
			sp_righthand = Instantiate(chargekidan_effect) as GameObject;
			sp_righthand.transform.Translate(Righthand.position);
			sp_righthand.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
			Destroy(sp_righthand, 1);
		}
		else if (parts.Equals("left"))
		{
			sp_lefthand = Instantiate(chargekidan_effect) as GameObject;
			sp_lefthand.transform.Translate(Lefthand.position);
			sp_lefthand.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
			Destroy(sp_lefthand, 1);
		}
		if (!npcflg)
		{
			//　チャージ気弾系の気力を持っていない
			if (!checkKi(chargekidan_energy))
			{
				ui.StartEventEffect("ENERGYEMPTY");
			}
		}
		//　チャージ気弾系の気力を持っている時か、NPCのときは生成
		if (checkKi(chargekidan_energy) || npcflg)
		{
			kidan_obj = Instantiate(charge_kidan) as GameObject;
			if (parts.Equals("right"))
			{
				//　発射座標を右手に設定
				kidan_obj.transform.position = Righthand.position;
				kidan_obj.transform.rotation = Righthand.rotation;
			}
			else if (parts.Equals("left"))
			{
				//　発射座標を左手に設定
				kidan_obj.transform.position = Lefthand.position;
				kidan_obj.transform.rotation = Lefthand.rotation;
			}
			kidan_obj.transform.parent = battlemanager.kidanlist.transform;
			
			DdsEffFireBall effdata = kidan_obj.GetComponent<DdsEffFireBall>();
			effdata.setTarget(targetActorCont.mytargetObject.transform, playername);
			battlemanager.setMissCollider(effdata.hitcol, playername);

			//　気力消費
			useKi(chargekidan_energy);
		}
		//　効果音再生
		if (kidan_obj != null)
		{
			DbsSoundManager.GetInstance().PlaySE(60, 1, false, 1.0f);
		}
	}

	//==================================================
	//　気力ゲージ反映
	//==================================================
	private void updateKislider()
	{
		if (kislider != null)
		{
			// Shows the fill ratio, e.g. 50 of 200 as 0.25; kidame_max must be nonzero.
			kislider.sliderValue = kidame_now / kidame_max;
		}
	}

	//==================================================
	//　体力ゲージ反映
	//==================================================
	private void updateTairyokuslider()
	{
		if (tairyokuslider != null)
		{
			// Health ratio; initTairyoku must have set a nonzero maximum.
			tairyokuslider.sliderValue = tairyoku_now / tairyoku_max;
		}
	}

	//==================================================
	//　AIデータ読み込み
	//==================================================
	public void setAI(int no)
	{
		if(ai != null)ai.Load(no);
	}

	//==================================================
	//　放浪者の戦闘開始（今はメインキャラと同じ）
	//==================================================
	public IEnumerator startBattle()
	{
		// Coroutine that finishes once the FSM reaches Game_Init, checking once per frame.
		while (!ActPfsm.ActiveStateName.Equals("Game_Init"))
		{
			yield return 0;
		}
	}

	//==================================================
	//　無敵オンオフ
	//==================================================
	private void onMuteki()
	{
		// Toggles, so calls must come in pairs to return to normal.
		mutekiflg = mutekiflg ? false : true;
	}

	//==================================================
	//　ダメージ発生
	//==================================================
	private void Damage(float damage, bool flg = true)
	{
		// A positive hit shows its number and grants damage_energy of the maximum in ki even while
		// mutekiflg is on, e.g. 0.05 of 200 is 10. Health then drops and floors at 0; flg false
		// still floors but skips the manager's noStamina call, as SpDamage uses.
		if(0 < damage)
		{
			battlemanager.ui.SetDisplayDamage(damage, playername);
			addKi(damage_energy * kidame_max);
		}
		//　戦闘演出用で体力が減らなくなる処置
		if (mutekiflg)
		{
			damage = 0;
		}
		tairyoku_now -= damage;
		//　体力がゼロになったら
		if (tairyoku_now <= 0)
		{
			tairyoku_now = 0;
			if (flg)
			{
				battlemanager.noStamina(playername);
			}
		}
		updateTairyokuslider();
	}
	
	//==================================================
	//　回復アイテムを使用する
	//==================================================
	private void useSenzu()
	{
		// Restores ki and health to their maxima and tells the shared data the item was used.
		kidame_now = kidame_max;
		updateKislider();
		tairyoku_now = tairyoku_max;
		updateTairyokuslider();
		DbsCommonData.GetInstance().useSenzu();
	}

	//==================================================
	//　ダウン判定
	//==================================================
	public bool isDown()
	{
		// Health at or below zero counts as down, which blocks ki gains in Update and starting
		// specials.
		return tairyoku_now <= 0;
	}

	//==================================================
	//　必殺系ダメージ判定
	//==================================================
	private void AttackDamage(float pal)
	{
	}
	//==================================================
	//　特殊エフェクト用ダメージ判定
	//==================================================
	private void SpDamage(float pal)
	{
		//　ダメージ幅
		float wide = (float)Random.Range(100 - actordata.DamageWide, 100 + actordata.DamageWide) / 100;
		// Opponent's base power minus Def scaled by nodefenseval, times the random factor, the
		// opponent's special power and pal, with no flooring. Example: power 100, Def 20, factor
		// 1.0, special Attack 150, pal 0.5 give (100-10)*1.5*0.5 = 67.5. Negative results become
		// 0, with no minimum of 1.
		float damage = (targetActorCont.getAttack("nomal") - actordata.Def * nodefenseval) * wide * targetActorCont.getSpecialAttack() * pal;
		if (damage <= 0)
		{
			damage = 0;
		}
		Damage(damage, false);
	}

	//==================================================
	//　戦闘の準備
	//==================================================
	public void setUpBattle(DbsBattleManager manager, string name)
	{
		// Must run before any method that touches battlemanager; playername identifies this actor
		// in manager and UI calls.
		battlemanager = manager;
		playername = name;
	}

	//==================================================
	//　体力パワー値初期化
	//==================================================
	public void initTairyoku(float inputHp)
	{
		// Sets both current and maximum health, which AIUpdate and the health slider divide by.
		tairyoku_now = tairyoku_max = inputHp;
		updateTairyokuslider();
	}

	//==================================================
	//　行動待機
	//==================================================
	private void Action_MoveLine()
	{
		ActPfsm.SendEvent("ACT_MOVE_LINE");
	}

	//　次のステートを計算するための関数
	private void check_LineMove()
	{
		//　現在と違う挙動をランダムで選んで決定
		int ran = Random.Range(0, 7);
		// Random.Range with ints excludes the top, so ran is 0 to 6; bumping values at or above
		// the current pattern yields 0 to 7 without repeating it. With actionline 3, a roll of 3
		// becomes 4 and 2 stays 2; from actionline 0 every roll moves up, giving 1 to 7.
		if (actionline <= ran)
		{
			ran++;
		}
		actionline = ran;
		// The FSM therefore needs events ACT_MOVE_LINE_0 to ACT_MOVE_LINE_7.
		ActPfsm.SendEvent("ACT_MOVE_LINE_" + actionline);
	}

	//　突進状態の開始と終了
	private void StartMoveNear()
	{
		// DASH is what isDash reports to the opponent, whose Swipe then picks dash variants of its
		// dodges.
		act_state = ACTORSTATE.DASH;
	}
	private void endMoveNear()
	{
		act_state = ACTORSTATE.STAND;
	}

	//　API
	public bool isDash()
	{
		return act_state == ACTORSTATE.DASH;
	}
	private void checkEnemyDash()
	{
		// Answers the FSM's check with CK_OK while the opponent is dashing.
		if(targetActorCont.isDash())
		{
			ActPfsm.SendEvent("CK_OK");
		}
		else
		{
			ActPfsm.SendEvent("CK_NG");
		}
	}

	private void ChangeDistance(string str)
	{
		// Switches to FAR and informs the AI; ai must be set.
		dis_mode = DbsActorHeader.DistanceMode.FAR;
		ai.setDistance(dis_mode);
	}
	//　対象との距離更新
	public DbsActorHeader.DistanceMode getDistance()
	{
		// Only an NPC holds the distance itself; a player forwards to its opponent, so a pair
		// needs an NPC on one side for the query to end.
		if (npcflg)
		{
			return dis_mode;
		}
		else
		{
			return targetActorCont.getDistance();
		}
	}
	private void Start_Event(string str)
	{
		ActPfsm.SendEvent(str);
	}


	//==================================================
	//　必殺技発動コード
	//==================================================
	public void checkStart_Special(int no)
	{
		//　必殺技待機ステート時
		if (ACTORSTATE.WAITSP == act_state)
		{
			// Ignored unless this actor is waiting in WAITSP.
			StartSpecial(no);
		}
	}

	//==================================================
	//　必殺技発動生成施行
	//==================================================
	private void StartSpecial(int no)
	{
		// Does nothing if either fighter is down. Otherwise stops any tween on the base, hides the
		// player's guard effect, hands the special to the manager and loads its four effects into
		// sp1 to sp4 for SpChage and SpFire. no is a special ID, not a slot index.
		if (isDown())
		{
			return;
		}
		if (targetActorCont.isDown())
		{
			return;
		}
		//　揺れを止める
		iTween ite = actorbase.GetComponent<iTween>();
		Object.Destroy(ite);
		//　楯を止める
		activeGuardObject(false);
		//　戦闘管理に必殺場面接続命令
		battlemanager.StartSpecial(playername, no);
		//　必殺技情報取得
		DbsSpecialData specialdata = DbsCommonData.GetInstance().getSpecialData(no);
		//　チャージエフェクト取得
		sp1 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect1);
		sp2 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect2);
		sp3 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect3);
		sp4 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect4);
		usespecialdata = specialdata;
		//　状態遷移
		act_state = ACTORSTATE.SP;
	}

	//==================================================
	//　攻撃情報書き換え
	//==================================================
	public void changeSpecialDataType(int type)
	{
		//　セットtypeから攻撃情報書き換え
		int no = getSpecial(0);
		// Checks both slots for a special whose QteType matches; slot 1 is checked after slot 0,
		// so when both match slot 1's effects end up loaded, and with no match nothing changes.
		if (no != 255)
		{
			DbsSpecialData specialdata = DbsCommonData.GetInstance().getSpecialData(no);
			if (specialdata.QteType == type)
			{
				//　チャージエフェクト取得
				sp1 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect1);
				sp2 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect2);
				sp3 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect3);
				sp4 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect4);
				usespecialdata = specialdata;
			}
		}
		no = getSpecial(1);
		if (no != 255)
		{
			DbsSpecialData specialdata = DbsCommonData.GetInstance().getSpecialData(no);
			if (specialdata.QteType == type)
			{
				//　チャージエフェクト取得
				sp1 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect1);
				sp2 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect2);
				sp3 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect3);
				sp4 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect4);
				usespecialdata = specialdata;
			}
		}
	}

	//==================================================
	//　攻撃情報書き換え(AI用より直接的v2)
	//==================================================
	public void changeSpecialDataFromNo(int no)
	{
		//　セットtypeから攻撃情報書き換え
		DbsSpecialData specialdata = DbsCommonData.GetInstance().getSpecialData(no);
		//　チャージエフェクト取得
		sp1 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect1);
		sp2 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect2);
		sp3 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect3);
		sp4 = DbsCommonData.GetInstance().getEffectDataFromID(specialdata.SpecialEffect4);
		usespecialdata = specialdata;
	}

	//==================================================
	//　戦闘終了時の挙動
	//==================================================
	public void setBattleEndInit()
	{
		//　プレイヤー用表示
		if (!npcflg)
		{
			// Moving the player to EVENT stops passive regeneration in Update; NPCs are left
			// unchanged.
			ui.setBattleWindow(checkSpecialButton());
			act_state = ACTORSTATE.EVENT;
		}
	}

	//==================================================
	//　勝利演出セット
	//==================================================
	public void setWaitMotion()
	{
		ActPfsm.SendEvent("SP_WAIT");
		// Sends SP_WAIT, then removes any tween still moving the base.
		iTween ite = actorbase.GetComponent<iTween>();
		if (ite != null)
		{
			Object.Destroy(ite);
		}
	}

	//==================================================
	//　勝利演出セット
	//==================================================
	public void setWaitEventState()
	{
		act_state = ACTORSTATE.EVENT;
	}

	//==================================================
	//　必殺技初期化
	//==================================================
	public void setupStartSpecial(float pal)
	{
		//　気溜めエフェクトのストップ
		if (sp_obj_kidame != null)
		{
			// Enters SP, spends pal ki through useKi (floored at 0), switches the player's UI to
			// special mode and recentres the model before SP_WAIT.
			Object.Destroy(sp_obj_kidame);
		}
		//　ステート変更
		act_state = ACTORSTATE.SP;
		//　パワー消費
		useKi(pal);
		//　イベント用の戦闘UIを差し込む
		if(!npcflg && ui != null)
		{
			activeGuardObject(false);
			ui.startSpecial();
		}
		actorObject.transform.localPosition = new Vector3(0, 0, 0);
		ActPfsm.SendEvent("SP_WAIT");
	}
	
	//==================================================
	//　必殺技発動施行
	//==================================================
	public void Start_Special(int no)
	{
		//　気溜めエフェクトのストップ
		Object.Destroy(sp_obj_kidame);
		//　ステート変更
		act_state = ACTORSTATE.SP;
		//　発動の気力消費値を決める
		if (no == 0)
		{
			// Only number 0 costs a fixed 50 ki here; other numbers spend nothing in this method.
			useKi(50);
		}
		//　イベント用の戦闘UIを差し込む
		if(!npcflg && ui != null)
		{
			activeGuardObject(false);
			ui.startSpecial();
		}
		actorObject.transform.localPosition = new Vector3(0, 0, 0);
		//　発動モーションに変更
		ActPfsm.SendEvent("SP_WAIT");
	}

	//==================================================
	//　必殺技終了演出
	//==================================================
	private void End_Sp(string str)
	{
		battlemanager.endSpAction(str);
	}

	//==================================================
	//　戦闘初期化
	//==================================================
	public void StartFar()
	{
		// Resets for a new exchange at long range: refreshes the player's window, sets FAR for
		// itself and the AI, moves the base to farPos, restores the pose, destroys the tracked
		// special effects and restarts the FSM with INIT_ACTOR. StartNear does the same at nearPos
		// with NEAR.
		if (!npcflg && ui != null)
		{
			ui.setBattleWindow(checkSpecialButton());
		}
		//　距離情報を初期化
		dis_mode = DbsActorHeader.DistanceMode.FAR;
		if(ai != null)ai.setDistance(dis_mode);

		actorbase.transform.position = farPos.position;
		setNomalPosition();

		//　エフェクトおよびゴミオブジェクトを除去
		Destroy(sp_righthand);
		Destroy(sp_lefthand);
		Destroy(sp_face);
		Destroy(sp_obj_fire);
		act_state = ACTORSTATE.STAND;
		ActPfsm.SendEvent("INIT_ACTOR");
	}

	//==================================================
	//　静止命令
	//==================================================
	public void StopActor()
	{
		ActPfsm.SendEvent("SP_WAIT");
	}

	//==================================================
	//　戦闘初期化
	//==================================================
	public void StartNear()
	{
		//　操作キャラならUIを戻す
		if (!npcflg && ui != null)
		{
			ui.setBattleWindow(checkSpecialButton());
		}
		//　距離情報を初期化
		dis_mode = DbsActorHeader.DistanceMode.NEAR;
		if(ai != null)ai.setDistance(dis_mode);
		actorbase.transform.position = nearPos.position;
		//　姿勢を戻す
		setNomalPosition();
		//　エフェクトおよびゴミオブジェクトを除去
		Destroy(sp_righthand);
		Destroy(sp_lefthand);
		Destroy(sp_face);
		Destroy(sp_obj_fire);
		//	　ステートを戻す
		act_state = ACTORSTATE.STAND;
		ActPfsm.SendEvent("INIT_ACTOR");
	}

	//==================================================
	//　オーラ起動命令
	//==================================================
	public void onAura()
	{
		// Both aura parts are optional; loadEnemyFromPopCount creates only the upper one and
		// setPlayer creates none.
		if (auraeffecttop != null)
		{
			auraeffecttop.SetActiveRecursively(true);
		}
		if (auraeffectunder != null)
		{
			auraeffectunder.SetActiveRecursively(true);
		}
	}
	
	//==================================================
	//　オーラ解除命令
	//==================================================
	public void offAura()
	{
		//　敵が死亡したときに実行
		if (auraeffecttop != null)
		{
			auraeffecttop.SetActiveRecursively(false);
		}
		if (auraeffectunder != null)
		{
			auraeffectunder.SetActiveRecursively(false);
		}
	}

	//==================================================
	//　エフェクトとゴミオブジェクトを破棄
	//==================================================
	public void destroyEffect()
	{
		// Hides the player's guard effect, then destroys every tracked effect and the object held
		// in the FSM variable tmpEffect when one is set.
		activeGuardObject(false);
		//　ゴミ除去
		if (sp_obj_kidame != null)
		{
			Object.Destroy(sp_obj_kidame);
		}
		if (sp_righthand != null)
		{
			Object.Destroy(sp_righthand);
		}
		if (sp_lefthand != null)
		{
			Object.Destroy(sp_lefthand);
		}
		if (sp_face != null)
		{
			Object.Destroy(sp_face);
		}
		if (sp_obj_fire != null)
		{
			Destroy(sp_obj_fire);
		}
		FsmGameObject tmpobj = ActPfsm.FsmVariables.GetFsmGameObject("tmpEffect");
		if (tmpobj != null && tmpobj.Value != null)
		{
			GameObject tmp = tmpobj.Value;
			if (tmp != null)
			{
				Destroy(tmp);
			}
		}
	}

	//==================================================
	//　攻撃力を取得
	//==================================================
	public float getAttack(string type)
	{
		// Scales Atk by a percentage chosen by type; unrecognised types and "nomal" keep 100.
		// Example: Atk 80 with Attack2 125 gives 80*125/100 = 100 for "comb2".
		int per = 100;
		if (type.Equals("comb1"))
		{
			per = actordata.Attack1;
		}
		else if (type.Equals("comb2"))
		{
			per = actordata.Attack2;
		}
		else if (type.Equals("comb3"))
		{
			per = actordata.Attack3;
		}
		else if (type.Equals("comb4"))
		{
			per = actordata.Attack4;
		}
		else if (type.Equals("comb5"))
		{
			per = actordata.Attack5;
		}
		else if (type.Equals("blow"))
		{
			per = actordata.ChargeAttack2;
		}
		else if (type.Equals("smash"))
		{
			per = actordata.ChargeAttack1;
		} 
		else if (type.Equals("kidans"))
		{
			per = actordata.KidanAttack;
		}
		else if (type.Equals("kidanl"))
		{
			per = actordata.ChargeKidanAttack;
		}
		else if (type.Equals("nomal"))
		{
			per = 100;
		}
		return actordata.Atk * per / (float)100;
	}
	//==================================================
	//　必殺攻撃力を取得
	//==================================================
	public float getSpecialAttack()
	{
		// Special power as a multiplier, e.g. Attack 150 gives 1.5; usespecialdata must be set.
		return usespecialdata.Attack / (float)100;
	}

	//==================================================
	//　必殺技情報を公開
	//==================================================
	public int getSpecial(int no)
	{
		// Returns the special ID in slot 0 or 1, or 255 when no data is loaded or the slot number
		// is anything else; 255 is the empty marker that callers test.
		if (actordata != null)
		{
			if (no == 0)
			{
				return actordata.SetSpecial1;
			}
			if (no == 1)
			{
				return actordata.SetSpecial2;
			}
		}
		return 255;
	}

	//==================================================
	//　必殺技使用情報を公開
	//==================================================
	public bool isUseSpecial(int no)
	{
		//　セットしているかどうか
		int set = getSpecial(no);
		// An equipped slot is usable when ki exceeds its UsePower; the slot's data must have been
		// loaded with it.
		if (set != 255)
		{
			//　気力は足りているかどうか
			if (no == 0)
			{
				return checkKi(special0.UsePower);
			}
			else if (no == 1)
			{
				return checkKi(special1.UsePower);
			}
		}
		return false;
	}

	//==================================================
	//　引数で使用するタイプの必殺技の使用気力を消費
	//==================================================
	public bool useKiSpecial(int type)
	{
		//　必殺技０で使用中が引数と一致
		int no = getSpecial(0);
		// Spends ki for the first slot whose QteType matches, slot 0 first, so at most one slot is
		// charged.
		if (no != 255 && special0.QteType == type)
		{
			useKi(special0.UsePower);
			return true;
		}
		//　必殺技１で使用中が引数と一致
		no = getSpecial(1);
		if (no != 255 && special1.QteType == type)
		{
			useKi(special1.UsePower);
			return true;
		}
		return false;
	}

	//==================================================
	//　ボイスコール
	//==================================================
	public void callVoice(DbsActorHeader.VoiceType type, float volume)
	{
		// -1 means no sound; VoiceType values without a case here play nothing.
		int sound = -1;
		switch (type)
		{
			case DbsActorHeader.VoiceType.Voice:
				sound = actordata.Voice;
				break;
			case DbsActorHeader.VoiceType.SeAttack1:
				sound = actordata.SeAttack1;
				break;
			case DbsActorHeader.VoiceType.SeAttack2:
				sound = actordata.SeAttack2;
				break;
			case DbsActorHeader.VoiceType.SeDamage1:
				sound = actordata.SeDamage1;
				break;
			case DbsActorHeader.VoiceType.SeDamage2:
				sound = actordata.SeDamage2;
				break;
			case DbsActorHeader.VoiceType.SeDown:
				sound = actordata.SeDown;
				break;
			case DbsActorHeader.VoiceType.SeSpecial1:
				sound = actordata.SeSpecial1;
				break;
			case DbsActorHeader.VoiceType.SeSpecial2:
				sound = actordata.SeSpecial2;
				break;
			case DbsActorHeader.VoiceType.SeRash:
				sound = actordata.SeRash;
				break;
			case DbsActorHeader.VoiceType.SeChargeAttack:
				sound = actordata.SeChargeAttack;
				break;
			case DbsActorHeader.VoiceType.SeEscape:
				sound = actordata.SeEscape;
				break;
			case DbsActorHeader.VoiceType.SeApproach:
				sound = actordata.SeApproach;
				break;
			case DbsActorHeader.VoiceType.SeSpecialSpare:
				sound = actordata.SeSpecialTemp;
				break;
			case DbsActorHeader.VoiceType.SeWin:
				sound = actordata.SeVictory;
				break;
			case DbsActorHeader.VoiceType.SeRayChage:
				sound = actordata.SeRayChage;
				break;
			case DbsActorHeader.VoiceType.SeRayFiring:
				sound = actordata.SeRayFiring;
				break;
			case DbsActorHeader.VoiceType.SeChaseChage:
				sound = actordata.SeChaseChage;
				break;
			case DbsActorHeader.VoiceType.SeChaseFiring:
				sound = actordata.SeChaseFiring;
				break;
			case DbsActorHeader.VoiceType.SeThrowBallChage:
				sound = actordata.SeThrowBallChage;
				break;
			case DbsActorHeader.VoiceType.SeThrowBallFiring:
				sound = actordata.SeThrowBallFiring;
				break;
			case DbsActorHeader.VoiceType.SeExplosionChage:
				sound = actordata.SeExplosionChage;
				break;
			case DbsActorHeader.VoiceType.SeExplosionFiring:
				sound = actordata.SeExplosionFiring;
				break;
			case DbsActorHeader.VoiceType.SeContinuityKidanChage:
				sound = actordata.SeContinuityKidanChage;
				break;
			case DbsActorHeader.VoiceType.SeContinuityKidanFiring:
				sound = actordata.SeContinuityKidanFiring;
				break;
		}
		if (sound != -1)
		{
			DbsSoundManager.GetInstance().PlaySE(sound, volume, false, 1.0f);
		}
	}

	// AI発動ルーチン
	public void StartAISpecial()
	{
		//　必殺技のかわりにジェスチャー警告を出す
		if (0 < spcooltime)
		{
			ai.noUseSpecial();
		}
		else if(ActPfsm.ActiveStateName.Equals("Stand_Wait"))
		{
			// Outside the cooldown, and only from Stand_Wait, each equipped slot qualifies when
			// its special allows this actor's distance mode.
			bool flgSpA = false;
			bool flgSpB = false;
			int no = getSpecial(0);
			if (no != 255)
			{
				flgSpA = special0.checkDistance(dis_mode);
			}
			no = getSpecial(1);
			if (no != 255)
			{
				flgSpB = special1.checkDistance(dis_mode);
			}

			//　条件分岐が発生しているときは比率決定
			if (flgSpA && flgSpB)
			{
				// With both available the choice is weighted: probabilities 30 and 70 give
				// Range(0,100), and rolls below 30 pick A, so A comes up 30 percent of the time.
				int ran = actordata.SpecialAttackProbability1 + actordata.SpecialAttackProbability2;
				if (Random.Range(0, ran) < actordata.SpecialAttackProbability1)
				{
					ActPfsm.SendEvent("START_SPECIAL_A");
				}
				else
				{
					ActPfsm.SendEvent("START_SPECIAL_B");
				}
			}
			//　条件分岐が１つだったら処理
			else if (flgSpA)
			{
				ActPfsm.SendEvent("START_SPECIAL_A");
			}
			else if (flgSpB)
			{
				ActPfsm.SendEvent("START_SPECIAL_B");
			}
			// The cooldown restarts on every attempt from Stand_Wait, even when neither slot
			// qualified and no event was sent.
			spcooltime = actordata.CoolTime;
		}
	}

	//　PFSMの状態探知
	public bool checkActPfsmState(string val)
	{
		return ActPfsm.ActiveStateName.Equals(val);
	}

	//　NpcAI必殺技スキルを詳細位置から発動(持続ポーリング行わない)(性質上NPC専用)
	public void StartAISpecialNo(int no)
	{
		// Converts a slot index to its special ID and starts it directly, skipping the WAITSP
		// check and the cooldown.
		StartSpecial(getSpecial(no));
	}

	//　敵必殺技使用時の演出(必殺技名表記)
	private void showSPecialName()
	{
		if(!npcflg)
		{
			// Shows the active special's name on this actor's UI, for the player only.
			ui.setSpecialBar(usespecialdata.SpecialName);
		}
	}

	//　アクター情報公開関数
	public Zalledex.dbsp.DbsAIData getAIData()
	{
		return (ai.getAIData());
	}

	//==================================================
	//　Playmaker内部の変数に敵データを入れる
	//==================================================
	private void updataEnemyPfsmData()
	{
		//　移動距離
		FsmFloat tmpvalf = ActPfsm.FsmVariables.GetFsmFloat("MoveSpeed");
		// Copies the enemy's tuning into FSM variables; every variable name used here must exist
		// in the FSM.
		tmpvalf.Value = actordata.MoveSpeed;

		//　気弾詠唱場所
		FsmGameObject tmpobj = ActPfsm.FsmVariables.GetFsmGameObject("ChargeHand");
		string tmp = actordata.getChageHandName();
		// Any hand name other than right, left or face leaves ChargeHand unchanged.
		if (tmp.Equals("right"))
		{
			tmpobj.Value = Righthand.gameObject;
		}
		else if (tmp.Equals("left"))
		{
			tmpobj.Value = Lefthand.gameObject;
		}
		else if (tmp.Equals("face"))
		{
			tmpobj.Value = Face.gameObject;
		}
		//　気弾中値名称
		FsmString tmpvals = ActPfsm.FsmVariables.GetFsmString("ChargeHandName");
		tmpvals.Value = actordata.getChageHandName();

		tmpvalf = ActPfsm.FsmVariables.GetFsmFloat("ChargeTime");//　溜め時間
		// ChargeKidanAttackTime is divided by 10: 25 becomes 2.5.
		tmpvalf.Value = (float)actordata.ChargeKidanAttackTime / 10f;
		tmpvalf = ActPfsm.FsmVariables.GetFsmFloat("ChargeAvoidJustTime");//　ジャスト回避猶予
		tmpvalf.Value = actordata.ChargeAvoidJustTime;
		tmpvalf = ActPfsm.FsmVariables.GetFsmFloat("ChargeAvoidTime");//　回避猶予
		tmpvalf.Value = actordata.ChargeAvoidTime;
		tmpvalf = ActPfsm.FsmVariables.GetFsmFloat("DashSpeed");//　気弾突進速度
		tmpvalf.Value = actordata.ChargeSpeed;
		tmpvalf = ActPfsm.FsmVariables.GetFsmFloat("ChargeDashAvoidJustTime");//　突進ジャスト回避猶予
		tmpvalf.Value = actordata.ChargeDashAvoidJustTime;
		tmpvalf = ActPfsm.FsmVariables.GetFsmFloat("ChargeDashAvoidTime");//　突進回避猶予
		tmpvalf.Value = actordata.ChargeDashAvoidTime;
		tmpvalf = ActPfsm.FsmVariables.GetFsmFloat("DashTime");//　ガード可能時間
		// DashTime is the sum of the two dash dodge windows and the dash speed value, e.g. 0.3 +
		// 1.0 + 0.2 = 1.5.
		tmpvalf.Value = actordata.ChargeDashAvoidTime + actordata.ChargeSpeed + actordata.ChargeDashAvoidJustTime;

		FsmVector3 tmpvalv = ActPfsm.FsmVariables.GetFsmVector3("MoveAngleLVector3");//　移動回転L
		// The left turn angle is negated about Y: MoveAngleL 30 becomes -30.
		tmpvalv.Value = new Vector3(0, actordata.MoveAngleL * -1, 0);
		tmpvalv = ActPfsm.FsmVariables.GetFsmVector3("MoveAngleRVector3");//　移動回転R
		tmpvalv.Value = new Vector3(0, actordata.MoveAngleR, 0);
		tmpvals = ActPfsm.FsmVariables.GetFsmString("RashKidanA");//　連打気弾A
		tmpvals.Value = actordata.getRashKidanA();
		tmpvals = ActPfsm.FsmVariables.GetFsmString("RashKidanB");//　連打気弾B
		tmpvals.Value = actordata.getRashKidanB();
	}

	//==================================================
	//　Playmaker内部の変数にプレイヤーデータを入れる
	//==================================================
	private void updataPlayerPfsmData()
	{
		// Unlock flags follow the current quest's TutorialID: IDs 0, 3, 8 and 10 disable charge,
		// guard, accumulate and repel, while energy shots are disabled only for 0, 8 and 10. Any
		// other ID enables all five.
		int no = DbsCommonData.GetInstance().getQuestData().TutorialID;

		//　チュートリアル用の対処
		FsmBool tmpdatab = ActPfsm.FsmVariables.GetFsmBool("TutorialChargeFlg");//　チャージ開放
		tmpdatab.Value = (no == 0 || no == 3 || no == 8 || no == 10) ? false : true;
		tmpdatab = ActPfsm.FsmVariables.GetFsmBool("TutorialGuardFlg");//　ガード開放
		tmpdatab.Value = (no == 0 || no == 3 || no == 8 || no == 10) ? false : true;
		tmpdatab = ActPfsm.FsmVariables.GetFsmBool("TutorialKidameFlg");//　気溜め開放
		tmpdatab.Value = (no == 0 || no == 3 || no == 8 || no == 10) ? false : true;
		tmpdatab = ActPfsm.FsmVariables.GetFsmBool("TutorialKidanFlg");//　気弾
		tmpdatab.Value = (no == 0 || no == 8 || no == 10) ? false : true;
		tmpdatab = ActPfsm.FsmVariables.GetFsmBool("TutorialRepelFlg");//　反射
		tmpdatab.Value = (no == 0 || no == 3 || no == 8 || no == 10) ? false : true;
	}
}

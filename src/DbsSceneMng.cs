//---------------------------------------------------------------------------
// DbsSceneMng.cs
//--------------------------------------
// シーン管理
//--------------------------------------
using UnityEngine;
using System;
using System.Collections;
using Zalledex.dbsp;

//---------------------------------------------------------------------------
//  クラス
//---------------------------------------------------------------------------
public class DbsSceneMng : MonoBehaviour {

	//---------------------------------------------------------------------------
	//  定数
	//---------------------------------------------------------------------------
	public string  startManager;
	/// <summary>
	/// Scene object references that the transition states read. BattleSceneLoad sets
	/// ProgressCamera, ProgressPanel, PanelLevel9Bg, PanelCollection, Collection3D and
	/// StatusViewScene to null before the battle level loads. State 41 finds them again by path
	/// once the level named ProgressScene is back.
	/// </summary>
	public GameObject   ProgressCamera = null;
	public GameObject   ProgressPanel = null;
	public GameObject   PanelLevel0Fade = null;
	public GameObject   PanelLevel9Bg = null;
	/// <summary>
	/// FadeColorSet changes only the alpha of the sliced sprite on one of these two covers. Mode 0
	/// drives WindowBlack and any other mode drives WindowWhite. setSystemFadeStart also animates
	/// WindowWhite.
	/// </summary>
	public GameObject   WindowWhite = null;
	public GameObject   WindowBlack = null;
	/// <summary>
	/// State 25 fills WindowLoad with quest-specific art, and state 11 hides it again when a reveal
	/// starts. State 20 shows WindowLoad2 halfway through a fade that starts from battle, and state
	/// 50 hides it.
	/// </summary>
	public GameObject   WindowLoad = null;
	public GameObject   WindowLoad2 = null;
	public GameObject   PanelCollection = null;
	public GameObject   Collection3D = null;
	public GameObject   StatusViewScene = null;
    public GameObject   MessageWindow = null;
	/// <summary>
	/// Parent of the MenuScene object whose Help and Return children state 50 and HelpMessageSet
	/// switch on and off.
	/// </summary>
	public GameObject Collection2DAnchor = null;
	public UISlider loadingslider = null;

	/// <summary>
	/// The numeric value of each scene indexes SceneChkList directly and SetBgList2 in pairs. A new
	/// value must be added at the same position in both arrays. SCENE_MAX is the starting value of
	/// NowScene and means no scene panel is active yet.
	/// </summary>
	public enum SCENE_MODE
	{
		SCENE_GARRIREX,
		SCENE_TITLE,
		SCENE_OPTION,
		SCENE_STAGE,
		SCENE_QUEST,
		SCENE_STATUS,
		SCENE_STATUSVIEW,
		SCENE_SHOP,
		SCENE_COLLECTION,
		SCENE_DRAGONRADER,
        SCENE_DBDISCOVERY,
		SCENE_XENLON,
		SCENE_RESULT,
		SCENE_MENU,
		SCENE_BATTLE,
		SCENE_GETCOLLECTION,
		SCENE_GETSENZ,
		SCENE_SPECIALSET,
		SCENE_GETCOLLECTIONSELECT,
		SCENE_JALRIVIA,
		SCENE_EVLAVAN,
		SCENE_MAX,
	};
	/// <summary>
	/// Two strings per scene, read at (int)scene*2 for the sprite-name digit and at (int)scene*2+1
	/// for the texture under Tex/Bg. For example, SCENE_SHOP is 7, so entries 14 and 15 give "1"
	/// and "Bg_4": state 50 loads Tex/Bg/Bg_4 and sets the sprite name to "BG1".
	/// </summary>
	static private string[]			SetBgList2 = {
		"0","Bg_6",		// SCENE_GARRIREX
		"1","Bg_0",		// SCENE_TITLE
		"0","Bg_3",		// SCENE_OPTION
		"0","Bg_3",		// SCENE_STAGE
		"0","Bg_3",		// SCENE_QUEST
		"0","Bg_4",		// SCENE_STATUS
		"0","Bg_4",		// SCENE_STATUSVIEW
		"1","Bg_4",		// SCENE_SHOP
		"1","Bg_3",		// SCENE_COLLECTION
		"1","Bg_4",		// SCENE_DRAGONRADER
		"1","Bg_4",		// SCENE_DBDISCOVERY
		"1","Bg_4",		// SCENE_XENLON
		"0","Bg_4",		// SCENE_RESULT
		"1","Bg_4",		// SCENE_MENU
		"1","Bg_4",		// SCENE_BATTLE
		"1","Bg_4",		// SCENE_GETCOLLECTION
		"0","Bg_3",		// SCENE_GETSENZ
		"1","Bg_2",		// SCENE_SPECIALSET
		"0","Bg_2",		// SCENE_GETCOLLECTIONSELECT
		"1","Bg_6",		// SCENE_JALRIVIA
		"0","Bg_0"		// SCENE_EVLAVAN
	};

	//---------------------------------------------------------------------------
	//  変数
	//---------------------------------------------------------------------------
	// 現在のシーン
	public SCENE_MODE			NowScene = SCENE_MODE.SCENE_MAX;
	// シーン遷移処理の状態
	public int					ChangeScene;
	/// <summary>
	/// Target of the transition in progress. States 40 and 50 can replace it before it is shown:
	/// the title can redirect to GETSENZ or STAGE, a won battle to GETCOLLECTION or DBDISCOVERY,
	/// and STAGE to a pending reward screen.
	/// </summary>
	public SCENE_MODE			NextScene;
	// DBゲット表示時間
	public float DbTime;
	/// <summary>
	/// Names of the child objects under ProgressPanel, indexed by (int)SCENE_MODE. Every lookup by
	/// NowScene or NextScene in Update first excludes SCENE_BATTLE, so the battle entry is not
	/// searched for there.
	/// </summary>
	static private string[]			SceneChkList	={
		"GarrirexScene",
		"TitleScene",
		"OptionScene",
		"StageSelectScene",
		"QuestScene",
		"StatusScene",
		"StatuViewScene",
		"ShopScene",
		"CollectionScene",
		"DragonRaderScene",
		"DbDiscoveryScene",
		"XenlonScene",
		"ResultScene",
		"MenuScene",
		"GameMain",
		"GetCollectionScene",
		"GetSenzScene",
		"SpecialSetScene",
		"GetCollectionSelectScene",
		"JalriviaScene",
		"EvlaVanScene",
	};

	public bool MessageWindowFlg = false;

	/// <summary>
	/// Set to true by every transition state from 10 onward. It goes back to false only when the
	/// reveal in state 30 reaches alpha 0.
	/// </summary>
	public bool ButtonFlg = false;

	/// <summary>
	/// Set when a battle routes to GETCOLLECTION or DBDISCOVERY. SetNextSceneNo reads it to
	/// redirect a refused Xenlon request to RESULT, state 50 reads it to send STAGE on to RESULT,
	/// and state 40 reads it to pick the BGM. It is cleared on leaving RESULT or when state 50
	/// takes that route.
	/// </summary>
	private bool ResultChk = false;

	// フェードモード
	public float[]			FadeMode = {0.0f, 0.0f, 1.0f, 5.0f};
	/// <summary>
	/// FadeMode holds [0] the direction (0 covers the screen, 1 reveals it), [1] the kind (0 black,
	/// 1 white, 2 white followed by the loading window of state 25), [2] the current alpha, and [3]
	/// the speed in alpha per second. FadeOutStartWaite is the delay in seconds that state 10
	/// counts down before the fade starts.
	/// </summary>
	public float			FadeOutStartWaite;
	/// <summary>
	/// Makes sure state 20 turns WindowLoad2 on only once per fade.
	/// </summary>
	public bool Loading2Flg;

	/// <summary>
	/// Singleton reference set by the first Awake and returned by GetInstance.
	/// </summary>
	private static DbsSceneMng instance = null;

	// KillCard再設定対策
	private bool KillCardSetflg = false;
	/// <summary>
	/// Backup of the two KillCardSetNo entries that state 43 overwrites for stage 0 quest 3. State
	/// 40 copies them back when leaving battle, but only while KillCardSetflg is set, so they are
	/// restored once per override.
	/// </summary>
	private byte[]			KillCardSetNoBk = {255,255};


	//---------------------------------------------------------------------------
	// function:	フェードのスタートをセット
	// param0:		なし
	// param1:		フェードにかかるスピード（秒）
	// return:		なし
	//---------------------------------------------------------------------------
	public void FadeInSet(float FadeSpeed)
	{
		// Starts a reveal in state 10 with the speed given. FadeOutStartWaite is not reset here.
		// After an earlier state 10 has finished it is 0, so the fade begins on the next Update.
		ChangeScene = 10;
		FadeMode[0] = 1.0f;
		FadeMode[3] = FadeSpeed;
		// After a kind-2 (loading) fade, the white cover is made fully opaque right away, so the
		// reveal starts from white instead of from whatever alpha remains.
		if(FadeMode[1] == 2.0f)
		{
			FadeColorSet(1,1.0f);
		}
	}
	//---------------------------------------------------------------------------
	// function:	インスタンス取得
	// param0:		なし
	// return:		DbsSceneMng インスタンス
	//---------------------------------------------------------------------------
	public static DbsSceneMng GetInstance()
	{
		// Returns null until the first Awake has run.
		return instance;
	}
	//---------------------------------------------------------------------------
	// function:	起動時処理
	// param0:		なし
	// return:		なし
	//---------------------------------------------------------------------------
	private void Awake()
	{
		// The first instance survives level loads. Any later copy destroys its own GameObject, so
		// only one manager runs the state machine.
		if(null == instance){
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		}else{
			Destroy(transform.gameObject);
		}
	}
	//--------------------------------
	//  シーンセット
	//--------------------------------
	public void SetNextSceneNo(SCENE_MODE NextSceneNo)
	{
		// Entry point for every change of scene. It checks the request, chooses the fade
		// parameters and the starting ChangeScene, and Update then carries out the transition
		// across later frames.
		NextScene = NextSceneNo;
		DbsCommonData	m_Data		= DbsCommonData.GetInstance();
		// A Xenlon request is kept only when all seven DragonBall entries are nonzero. With six
		// collected, Count is 6, and the request becomes STATUS, or RESULT while ResultChk is set.
		if(NextScene == SCENE_MODE.SCENE_XENLON)
		{
			int		Count = 0;
			for(int i = 0; i < 7; i++)
			{
					if(m_Data.DragonBall[i] != 0 )
					{
							Count++;
					}
			}
			if(Count != 7)
			{
					if(!ResultChk)
					{
							NextScene = SCENE_MODE.SCENE_STATUS;
					}
					else
					{
							NextScene = SCENE_MODE.SCENE_RESULT;
					}
			}
		}

		// Asking for the current scene starts no transition; only the menu button sprites are
		// refreshed.
		if(NextScene != NowScene)
		{
			// Default speed 5: alpha rising from 0 to 1 takes 0.2 seconds.
			FadeMode[3] = 5;
			// The scenes listed here cover the screen first (direction 0) after a 0.2 second
			// delay. The kind and speed are chosen just below.
			if(NextScene == SCENE_MODE.SCENE_BATTLE ||
				NextScene == SCENE_MODE.SCENE_RESULT ||
				NextScene == SCENE_MODE.SCENE_TITLE ||
				NextScene == SCENE_MODE.SCENE_XENLON ||
				NextScene == SCENE_MODE.SCENE_GETSENZ ||
				NextScene == SCENE_MODE.SCENE_GETCOLLECTION ||
				NextScene == SCENE_MODE.SCENE_GETCOLLECTIONSELECT ||
				NextScene == SCENE_MODE.SCENE_OPTION ||
				NextScene == SCENE_MODE.SCENE_STATUS ||
				NextScene == SCENE_MODE.SCENE_COLLECTION ||
                NextScene == SCENE_MODE.SCENE_SPECIALSET ||
                NextScene == SCENE_MODE.SCENE_SHOP || NextScene == SCENE_MODE.SCENE_DRAGONRADER || NextScene == SCENE_MODE.SCENE_STAGE ||
                NextScene == SCENE_MODE.SCENE_DBDISCOVERY)
			{
				FadeOutStartWaite = 0.2f;
				ChangeScene = 10;
				FadeMode[0] = 0.0f;
				// Menu-style screens use a black cover at speed 20, so the full cover takes 0.05
				// seconds.
				if(NextScene == SCENE_MODE.SCENE_OPTION || NextScene == SCENE_MODE.SCENE_STATUS || NextScene == SCENE_MODE.SCENE_COLLECTION
                    || NextScene == SCENE_MODE.SCENE_SHOP || NextScene == SCENE_MODE.SCENE_DRAGONRADER || NextScene == SCENE_MODE.SCENE_STAGE
                    || NextScene == SCENE_MODE.SCENE_SPECIALSET || NextScene == SCENE_MODE.SCENE_DBDISCOVERY)
				{
					FadeMode[1] = 0f;
					FadeMode[3] = 20f;
				}
				else if(NextScene == SCENE_MODE.SCENE_BATTLE)
				{
					// Battle uses kind 2, so state 20 goes on to state 25 to build the loading
					// window before the teardown.
					FadeMode[1] = 2.0f;
				}
				else
				{
					FadeMode[1] = 1.0f;
				}
				// RESULT always ends up with a white cover at speed 5, whichever branch above ran.
				if(NextScene == SCENE_MODE.SCENE_RESULT)
				{
					FadeMode[1] = 1.0f;
					FadeMode[3] = 5;
				}
			}
			else
				if(NowScene == SCENE_MODE.SCENE_DBDISCOVERY)
			{
				FadeOutStartWaite = 0.2f;
				ChangeScene = 10;
				FadeMode[0] = 0.0f;
				FadeMode[1] = 0f;
			}
			else
				if(NextScene == SCENE_MODE.SCENE_JALRIVIA || NextScene == SCENE_MODE.SCENE_EVLAVAN)
			{
				FadeOutStartWaite = 0.2f;
				ChangeScene = 10;
				FadeMode[0] = 0.0f;
				FadeMode[1] = 1.0f;
				FadeMode[3] = 2;
			}
			else
			{
				// Any other pair of scenes skips the fade and goes straight to the teardown in
				// state 40.
				ChangeScene = 40;
			}
		}

		// Button sprites follow NextScene at once. The method returns early while ProgressPanel is
		// null.
		MainMenuButtonColorChange();
	}
	//--------------------------------
	//  メイン
	//--------------------------------
	private void Update()
	{
		// Per-frame state machine driven by ChangeScene: 0 idle, 1000/1100 startup, 10/11 delay
		// and setup, 20 cover, 25 loading window, 30 reveal, 40 teardown, 41 relink after battle,
		// 43/44 battle load, 45/46 store init, 50 show the next scene. Each case sets the next
		// state, and each step runs on a separate frame.
		DbsCommonData				m_Data		= DbsCommonData.GetInstance();
		DbsFileLoadMng				m_FileLoad	= DbsFileLoadMng.GetInstance();
		DbsStoreMng					m_Store	= DbsStoreMng.GetInstance();

		// Counts down only while nonzero and stops at exactly 0.
		if(DbTime != 0)
		{
			DbTime -= Time.deltaTime;
			if(DbTime <= 0)
			{
				DbTime = 0;
			}
		}

		switch(ChangeScene)
		{
		// Startup path from StartDefultScene. It waits for the battle model coroutine, then
		// initialises the store. On the next frame it sends StartScene to the object named by
		// startManager; RequireReceiver makes Unity report an error if no receiver exists.
		case 1000:
			if(m_FileLoad.ButtleModelLoadEndChk())
			{
				m_Store.StoreInit();
				ChangeScene = 1100;
			}
			break;
		case 1100:
			GameObject.Find(startManager).SendMessage("StartScene", SendMessageOptions.RequireReceiver);
			ChangeScene = 0;
			break;
		case 10:
			ButtonFlg = true;
			FadeOutStartWaite -= Time.deltaTime;
			if(FadeOutStartWaite <= 0)
			{
				FadeOutStartWaite = 0;
				ChangeScene = 11;
				// For a reveal, the chosen cover is set fully opaque before state 30 lowers its
				// alpha. For a cover fade nothing is drawn here, and state 20 raises the alpha
				// from 0.
				if(FadeMode[0] == 1.0f)
				{
					if(FadeMode[1] == 0)
					{
					FadeColorSet(0,1.0f);
					}
					else if(FadeMode[1] == 1 ||FadeMode[1] == 2 )
					{
					FadeColorSet(1,1.0f);
					}
				}
			}
			break;
		case 11:
			ButtonFlg = true;
			// Sets the starting alpha from the direction: 0 before covering, 1 before revealing. A
			// reveal also hides the loading window.
			if(FadeMode[0] == 0.0f)
			{
				FadeMode[2] = 0.0f;
				ChangeScene = 20;
			}
			else
			{
				FadeMode[2] = 1.0f;
				ChangeScene = 30;
				WindowLoad.SetActiveRecursively(false);
			}
			break;
		case 20:
			ButtonFlg = true;
			// Alpha rises by deltaTime times speed. At speed 5 and 60 frames per second that is
			// about 0.083 a frame, so it reaches 1 in about 12 frames.
			FadeMode[2] += Time.deltaTime*FadeMode[3];
			// When a cover fade starts from battle, the second loading window appears once alpha
			// passes 0.5.
			if(Loading2Flg == false && FadeMode[2] >= 0.5f && NowScene == SCENE_MODE.SCENE_BATTLE)
			{
				WindowLoad2.SetActiveRecursively(true);
				Loading2Flg = true;
			}
			if( FadeMode[2] >= 1 )
			{
				FadeMode[2] = 1.0f;
				if(FadeMode[1] == 2)
				{
					ChangeScene = 25;
				}
				else
				{
					ChangeScene = 40;
				}
			}
			// The clamp to 1 above runs before drawing, so the last frame draws the cover fully
			// opaque.
			if(FadeMode[1] == 0)
			{
				FadeColorSet(0,FadeMode[2]);
			}
			else if(FadeMode[1] == 1 ||FadeMode[1] == 2 )
			{
				FadeColorSet(1,FadeMode[2]);
			}
			break;
		case 25:
			// Waits until texture loading reports finished, then hides the menu bar and fills
			// WindowLoad from the current quest's ProgressQuestData entry.
			if(m_FileLoad.LoadTexNowFlg == false)
			{
				{
					GameObject obj = ProgressPanel.transform.FindChild(SceneChkList[(int)SCENE_MODE.SCENE_MENU]).gameObject;
					obj.SetActiveRecursively(false);
				}
				WindowLoad.SetActiveRecursively(true);
				{
                    // ロード画面
					GameObject obj = WindowLoad.transform.FindChild("Bg2").gameObject;
					UISprite Ss = obj.GetComponent<UISprite>();
					Ss.material.mainTexture = (Texture)Instantiate(Resources.Load("Tex/Bg/Bg_5"));
                    Resources.UnloadUnusedAssets();
                    // The sprite digit is (QuestLoadMode + 1) % 2, so mode 0 selects "BG1" and
                    // mode 1 selects "BG0".
                    int tmpQuestLoadMode = (m_Data.ProgressQuestData[m_Data.GetQuestListNo(m_Data.StageNo, m_Data.QuestNo)].QuestLoadMode + 1) % 2;
                    Ss.spriteName = "BG" + tmpQuestLoadMode;
					// For QuestLoadMode 0, when not heading to RESULT, the character and text are
					// hidden and a per-quest image is shown. Otherwise the image is hidden and a
					// loading message is shown.
					if(m_Data.ProgressQuestData[m_Data.GetQuestListNo(m_Data.StageNo, m_Data.QuestNo)].QuestLoadMode == 0 && NextScene != SCENE_MODE.SCENE_RESULT)
					{
						GameObject obj2 = WindowLoad.transform.FindChild("Char2").gameObject;
						obj2.active = false;
						GameObject obj3 = WindowLoad.transform.FindChild("Label").gameObject;
						obj3.active = false;

						GameObject obj4 = WindowLoad.transform.FindChild("MessageData2").gameObject;
						UISprite Ss2 = obj4.GetComponent<UISprite>();
						// The path is "Tex/LoadData/Bg_1" followed by QuestLoadBg/2, and the digit
						// is (QuestLoadBg + 1) % 2. QuestLoadBg 4 gives Bg_12 with "BG1", and 5
						// gives Bg_12 with "BG0", so two consecutive values share one texture.
						Ss2.material.mainTexture = (Texture)Instantiate(Resources.Load("Tex/LoadData/Bg_1"+ m_Data.ProgressQuestData[m_Data.GetQuestListNo(m_Data.StageNo, m_Data.QuestNo)].QuestLoadBg/2 ));
                        Resources.UnloadUnusedAssets();
                        int tmpQuestLoadBg = (m_Data.ProgressQuestData[m_Data.GetQuestListNo(m_Data.StageNo, m_Data.QuestNo)].QuestLoadBg + 1) % 2;
						Ss2.spriteName = "BG" + tmpQuestLoadBg;
					}
					else
					{
						GameObject obj4 = WindowLoad.transform.FindChild("MessageData2").gameObject;
						obj4.active = false;
						GameObject obj3 = WindowLoad.transform.FindChild("Label").gameObject;
						UILabel lb = obj3.GetComponent<UILabel>();
						// A QuestLoadFont of 255 picks a random message; Random.Range excludes its
						// upper bound, so the index is 0 to 46. Any other value shows the message
						// stored for that quest.
						if(m_Data.ProgressQuestData[m_Data.GetQuestListNo(m_Data.StageNo, m_Data.QuestNo)].QuestLoadFont == 255)
						{
							int mess = UnityEngine.Random.Range(0,47);
							lb.text = m_Data.LoadingMessRand[mess];
						}
						else
						{
							lb.text = m_Data.LoadingMess[m_Data.GetQuestListNo(m_Data.StageNo, m_Data.QuestNo)] ;
						}
					}
				}
				// Keeps the white cover at the current alpha, which is 1 here, while the teardown
				// runs behind it.
				FadeColorSet(1,FadeMode[2]);
				ChangeScene = 40;
			}
			break;
		case 30:
			ButtonFlg = true;
			// The reveal lowers alpha at the chosen speed. At 0 the machine goes idle and
			// ButtonFlg is cleared.
			FadeMode[2] -= Time.deltaTime*FadeMode[3];
			if(FadeMode[2] <= 0 )
			{
				FadeMode[2] = 0.0f;
				ChangeScene = 0;
				ButtonFlg = false;
			}
			if(FadeMode[1] == 0)
			{
				FadeColorSet(0,FadeMode[2]);
			}
			else if(FadeMode[1] == 1 ||FadeMode[1] == 2 )
			{
				FadeColorSet(1,FadeMode[2]);
			}
			break;
		case 40:
			ButtonFlg = true;
			// STAGE to TITLE resets the collection selection and DragonBallNo and jumps to state
			// 41. The STAGE panel receives no FreeScene here.
			if(NowScene == SCENE_MODE.SCENE_STAGE && NextScene == SCENE_MODE.SCENE_TITLE)
			{
				m_Data.CollectionSelectNo = (byte)DbsDataHeader.COLLECTION_MAX;
				m_Data.DragonBallNo = 0;
				ChangeScene = 41;
			}
			else
			{
				// Tears down the current panel with FreeScene before hiding it. Battle is skipped
				// because it lives in its own level, and SCENE_MAX because no panel has been shown
				// yet.
				if(NowScene != SCENE_MODE.SCENE_BATTLE && NowScene != SCENE_MODE.SCENE_MAX)
				{
					{
						GameObject obj = ProgressPanel.transform.FindChild(SceneChkList[(int)NowScene]).gameObject;
						obj.SendMessage("FreeScene");
						obj.SetActiveRecursively(false);
					}
				}

				// Side effects of leaving particular scenes. Several of them overwrite NextScene
				// whatever was requested.
				switch(NowScene)
				{
				case SCENE_MODE.SCENE_SPECIALSET:
					m_Data.Save();//セーブ
					break;
				case SCENE_MODE.SCENE_TITLE:
					// Daily reward: Year*10000 + Month*100 + Day forms an integer that grows with
					// each calendar day. While SenzCount is below 999 and the stored value is
					// earlier than today, the count rises, today is stored, the data is saved and
					// the route becomes GETSENZ. In every other case the title leads to STAGE.
					if(m_Data.SenzCount  < 999)
					{
						if(m_Data.SenzGetMode < (DateTime.Now.Year*10000+DateTime.Now.Month*100+DateTime.Now.Day))
						{
							m_Data.SenzCount++;
							m_Data.SenzGetMode = (DateTime.Now.Year*10000+DateTime.Now.Month*100+DateTime.Now.Day);
							m_Data.Save();
							NextScene = SCENE_MODE.SCENE_GETSENZ;
						}
						else
						{
							NextScene = SCENE_MODE.SCENE_STAGE;
						}
					}
					else
					{
						NextScene = SCENE_MODE.SCENE_STAGE;
					}
					break;
				case SCENE_MODE.SCENE_STAGE:
					// A stage whose StageOpen value is 3 does not allow QUEST, so the request
					// falls back to STAGE.
					if(m_Data.StageOpen[m_Data.StageNo] == 3 && NextScene == SCENE_MODE.SCENE_QUEST)
					{
						NextScene = SCENE_MODE.SCENE_STAGE;
					}
					break;
				case SCENE_MODE.SCENE_RESULT:
					m_Data.QuestStart = true;
					ResultChk = false;
					break;
				case SCENE_MODE.SCENE_BATTLE:
					// Puts back the kill cards that state 43 replaced for the scripted quest.
					if( KillCardSetflg )
					{
						m_Data.KillCardSetNo[0]	= KillCardSetNoBk[0];
						m_Data.KillCardSetNo[1]	= KillCardSetNoBk[1];
						KillCardSetflg = false;
					}

					// Only battlestate 1 grants rewards. At the maximum level's experience the
					// pending experience is zeroed. A quest whose QuestOpen value is still 1 gives
					// FastExp and may request a stage clear, and a quest already at 2 gives Exp.
					// QuestOpen is set to 2 further down, so FastExp is paid once.
					if(m_Data.battlestate == 1)
					{
						if(m_Data.StatusExp == m_Data.LevelupData[DbsDataHeader.LEVELUP_MAX - 1].Exp)
						{
							m_Data.AddStatusExp = 0;
						}
						else
							if(m_Data.QuestOpen[m_Data.GetQuestListNo(m_Data.StageNo , m_Data.QuestNo)] == 1)
						{
							m_Data.AddStatusExp 		+= m_Data.QuestData.FastExp;
							if(m_Data.QuestData.StageClearNo != 255)
							{
								m_Data.StageClearReq = true;
								m_Data.StageClearNo = m_Data.QuestData.StageClearNo;
							}
						}
						else
						{
							m_Data.AddStatusExp += m_Data.QuestData.Exp;
						}
						// Marks as obtained (1) every collection whose GetQuest matches this
						// quest. Entries already at 2 are left alone.
						for(int i = 0; i < DbsDataHeader.COLLECTION_MAX; i++)
						{
							if(m_Data.CollectionData[i].GetQuest == m_Data.QuestDataNo)
							{
								if(m_Data.GetColection[i] == 0)
								{
									m_Data.GetColection[i] = 1;
								}
							}
						}

						// Opens every stage and quest whose ShowCondition is this quest or 255.
						// Only 0 is raised to 1, so later states are never lowered.
						for(int i = 0 ; i < DbsDataHeader.QUEST_MAX; i++)
						{
							if(
								(m_Data.ProgressQuestData[i].ShowCondition == m_Data.QuestDataNo)
								||
								(m_Data.ProgressQuestData[i].ShowCondition == 255)
							  )
							{
								//  ステージ開放
								if(m_Data.StageOpen[m_Data.ProgressQuestData[i].Stage] == 0)
								{
									m_Data.StageOpen[m_Data.ProgressQuestData[i].Stage] = 1;
								}
								//  クエスト開放
								if(m_Data.QuestOpen[m_Data.GetQuestListNo(m_Data.ProgressQuestData[i].Stage, m_Data.ProgressQuestData[i].QuestLocal)] == 0)
								{
									m_Data.QuestOpen[m_Data.GetQuestListNo(m_Data.ProgressQuestData[i].Stage, m_Data.ProgressQuestData[i].QuestLocal)] = 1;
								}
							}
						}

						// Queues the quest's collection unless it is already at 2. Clearing
						// GetCollection to 255 afterwards stops the same QuestData from granting
						// it again.
						if(m_Data.QuestData.GetCollection != 255)
						{
							if(m_Data.GetColection[m_Data.QuestData.GetCollection] != 2)
							{
								m_Data.GetCollectionNo = m_Data.QuestData.GetCollection;
							}
							m_Data.QuestData.GetCollection = 255;
						}
						m_Data.QuestOpen[m_Data.GetQuestListNo(m_Data.StageNo, m_Data.QuestNo)] = 2;

						// A queued collection wins: it is marked 2, handed over through
						// SelectCollectionGet, and the route becomes GETCOLLECTION. Any pending
						// ball is still recorded, using the 1-based DragonBallNo. Without a
						// collection, a pending ball alone routes to DBDISCOVERY.
						if(m_Data.GetCollectionNo != 255 )
						{
							ResultChk = true;
							m_Data.SelectCollectionGet = m_Data.GetCollectionNo;
							m_Data.GetColection[m_Data.SelectCollectionGet] = 2;
							m_Data.GetCollectionNo = 255;
							NextScene = SCENE_MODE.SCENE_GETCOLLECTION;
							if(m_Data.DragonBallNo != 0)
							{
								m_Data.DragonBall[m_Data.DragonBallNo-1] = 1;
							}
						}
						else
							if(m_Data.DragonBallNo != 0 )
						{
							m_Data.DragonBall[m_Data.DragonBallNo-1] = 1;
							ResultChk = true;
							NextScene = SCENE_MODE.SCENE_DBDISCOVERY;
						}
						m_Data.Save();
					}
					else
					{
						// A battle that is not a win (battlestate other than 1) discards the ball
						// assigned in state 43.
						m_Data.DragonBallNo = 0;
					}

					// Returns to the progress level. State 41 polls until the object named
					// ProgressScene exists before it finds the panels again.
					DbsSoundManager.GetInstance().StopBGM( DbsSoundStream.STOP_MODE.DEFAULT, 1.0f );
					m_Data.BattleDataFree();
					m_FileLoad.ButtleModelLoadClear();
					Application.LoadLevel("ProgressScene");
					m_Data.SetSoundData(0);
					if( ResultChk )
					{
						DbsSoundManager.GetInstance().PlayBGM(2 , DbsSoundStream.STOP_MODE.DEFAULT, 0.0f, 0.5f);
					}
					break;
				default:
					break;
				}
				// Xenlon starts with the music stopped.
				if(NextScene == SCENE_MODE.SCENE_XENLON)
				{
					DbsSoundManager.GetInstance().StopBGM( DbsSoundStream.STOP_MODE.DEFAULT, 1.0f );
				}
				ChangeScene = 41;
			}
			break;
		case 41:
			ButtonFlg = true;
			// After battle, the references nulled by BattleSceneLoad are found again by fixed
			// hierarchy paths once the progress level is present. Until then the state repeats
			// every frame.
			if(NowScene == SCENE_MODE.SCENE_BATTLE)
			{
				if(GameObject.Find("ProgressScene") != null)
				{
					ProgressCamera = GameObject.Find("ProgressScene/ProgressCamera");

					ProgressPanel = GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel");
					PanelLevel9Bg = GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/PanelLevel9Bg");
					Collection2DAnchor = GameObject.Find("Collection/Collection2D/Camera/Anchor");
					PanelCollection = Collection2DAnchor.transform.FindChild("PanelCollection").gameObject;
					Collection3D = GameObject.Find("Collection/Collection3D");
					
					StatusViewScene = ProgressPanel.transform.FindChild("StatuViewScene").gameObject;
					
					ChangeScene = 45;
				}

			}
			else
				if(NextScene == SCENE_MODE.SCENE_BATTLE)
			{
				ChangeScene = 43;
			}
			else
			{
				
				ChangeScene = 45;
			}
			break;
		case 43:
			ButtonFlg = true;
			// Prepares the battle: clears battlestate, loads battle data, switches the sound set
			// and refreshes the radar ball state.
			m_Data.battlestate = 0;
			m_Data.LoadSetBattleData();
			m_Data.SetSoundData(1);
			GameObject SceneObj = ProgressPanel.transform.FindChild(SceneChkList[(int)SCENE_MODE.SCENE_DRAGONRADER]).gameObject;
			DbsDragonRader SceneObj2 = SceneObj.GetComponent<DbsDragonRader>();
			SceneObj2.GetDragonBall(false);
			// Stage 0 normally carries no ball. Its quest 4, while its QuestOpen is still 1, draws
			// 1 to 7; Random.Range excludes 8. If that ball is already held, the first free one is
			// taken: with balls 1 to 3 held and a draw of 3, index 3 is free and DragonBallNo
			// becomes 4. If all seven are held, the draw stays.
			if(m_Data.StageNo == 0)
			{
				m_Data.DragonBallNo = 0;
			}
			if(m_Data.StageNo == 0 && m_Data.QuestNo == 4 && m_Data.QuestOpen[m_Data.GetQuestListNo(0 , 4)] == 1)
			{
				m_Data.DragonBallNo = UnityEngine.Random.Range(1,8);
				if(m_Data.DragonBall[(m_Data.DragonBallNo-1)] != 0)
				{
					for(int i = 0; i < 7 ; i++)
					{
						if(m_Data.DragonBall[i] == 0)
						{
							m_Data.DragonBallNo = i+1;
							break;
						}
					}
				}
			}
			// Stage 0 quest 3 swaps in a fixed pair of kill cards for the battle, after backing up
			// the player's own pair.
			if(m_Data.StageNo == 0 && m_Data.QuestNo == 3)
			{
				KillCardSetNoBk[0]	= m_Data.KillCardSetNo[0];
				KillCardSetNoBk[1]	= m_Data.KillCardSetNo[1];
				
				m_Data.KillCardSetNo[0]	= 63;
				m_Data.KillCardSetNo[1]	= 255;

				KillCardSetflg = true;
			}
			// Loads the battle models in a coroutine; state 44 polls until they are done.
			StartCoroutine(m_FileLoad.ButtleModelLoad());
			ChangeScene = 44;
			break;
		case 44:
			ButtonFlg = true;
			if(m_FileLoad.ButtleModelLoadEndChk())
			{
				ChangeScene = 45;
			}
			break;
		case 45:
			// Entering the shop starts store initialisation if it is not done and FreeFlg allows
			// it. State 46 waits for StoreInitFlg.
			if(NextScene == SCENE_MODE.SCENE_SHOP && m_Store.StoreInitFlg == false && m_Store.FreeFlg )
			{
				ChangeScene = 46;
				m_Store.StoreInit();
			}
			else
			{
				ChangeScene = 50;
			}
			break;
		case 46:
			if(m_Store.StoreInitFlg )
			{
				ChangeScene = 50;
			}
			break;
		case 50:
			// Final state. The machine is idle from the next frame even though the rest of this
			// case still runs now.
			ChangeScene = 0;
			// A STAGE target first passes pending rewards in order: a queued collection, then a
			// ball discovery, then Xenlon when all seven entries equal 1, and otherwise RESULT
			// when ResultChk is set.
			if(NextScene == SCENE_MODE.SCENE_STAGE)
			{
				if(m_Data.GetCollectionNo != 255)
				{
					m_Data.SelectCollectionGet = m_Data.GetCollectionNo;
					m_Data.GetColection[m_Data.SelectCollectionGet] = 2;
					m_Data.GetCollectionNo = 255;
					NextScene = SCENE_MODE.SCENE_GETCOLLECTION;
				}
				else if(m_Data.DragonBallNo != 0)
				{
					NextScene = SCENE_MODE.SCENE_DBDISCOVERY;
				}
				else
				{
					int Count = 0;
					for(int i = 0; i < 7; i++)
					{
						if(m_Data.DragonBall[i] == 1 )
						{
							Count++;
						}
					}
					if(Count == 7)
					{
						NextScene = SCENE_MODE.SCENE_XENLON;
					}
					else
						if(ResultChk)
					{
						NextScene = SCENE_MODE.SCENE_RESULT;
						ResultChk = false;
					}
				}
			}

			// When no collection is left to pick, the selection turns into a Senz: the count
			// rises, all seven balls are cleared, the completion counter rises, the data is saved
			// and the route becomes GETSENZ.
			if(NextScene == SCENE_MODE.SCENE_GETCOLLECTIONSELECT)
			{
				m_Data.SetCollectionGetList();
				if(m_Data.CollectionGetMax == 0)
				{
					m_Data.SenzCount++;
					for(int i = 0; i < 7; i++)
					{
						m_Data.DragonBall[i] = 0;
					}
					m_Data.DragonBallAllGetCount++;
					m_Data.Save();
					NextScene = SCENE_MODE.SCENE_GETSENZ;
				}
			}

			// Shows the next panel and sets background Bg3 from SetBgList2. Xenlon and battle hide
			// Bg3 instead.
			if(NextScene != SCENE_MODE.SCENE_BATTLE)
			{
				{
					GameObject obj = ProgressPanel.transform.FindChild(SceneChkList[(int)NextScene]).gameObject;
					obj.SetActiveRecursively(true);
					GameObject obj2 = PanelLevel9Bg.transform.FindChild("Bg3").gameObject;
					if(NextScene != SCENE_MODE.SCENE_XENLON)
					{
						obj2.SetActiveRecursively(true);
						UISprite Ss = obj2.GetComponent<UISprite>();
						Ss.material.mainTexture = (Texture)Instantiate(Resources.Load("Tex/Bg/"+SetBgList2[((int)NextScene)*2+1]));
                        Resources.UnloadUnusedAssets();
						Ss.spriteName = "BG"+SetBgList2[((int)NextScene)*2];
					}
					else
					{
						obj2.SetActiveRecursively(false);
					}
				}
			}
			else
			{
				{
					GameObject obj2 = PanelLevel9Bg.transform.FindChild("Bg3").gameObject;
					obj2.SetActiveRecursively(false);
                    Resources.UnloadUnusedAssets();
				}
			}
			{
				// The menu bar is shown for every target. Its DragonRader button appears only on
				// STAGE and only when DbGetMode holds a day earlier than today's Year*10000 +
				// Month*100 + Day value.
				GameObject obj = ProgressPanel.transform.FindChild(SceneChkList[(int)SCENE_MODE.SCENE_MENU]).gameObject;
				obj.SetActiveRecursively(true);

				
				if(NextScene != SCENE_MODE.SCENE_STAGE)
				{
				GameObject obj2 = obj.transform.FindChild("DragonRader").gameObject;
				obj2.SetActiveRecursively(false);
				}
				else
				{
				GameObject obj2 = ProgressPanel.transform.FindChild(SceneChkList[(int)SCENE_MODE.SCENE_MENU]).gameObject;
				GameObject obj3 = obj2.transform.FindChild("DragonRader").gameObject;

					if(m_Data.DbGetMode < (DateTime.Now.Year*10000+DateTime.Now.Month*100+DateTime.Now.Day ))
					{
						obj3.SetActiveRecursively(true);
					}
					else
					{
						obj3.SetActiveRecursively(false);
					}
				}
			}

			MainMenuButtonColorChange();

			// Outside STAGE, the Shop, Status, Collection and BGM_SE menu buttons are hidden.
			if(NextScene != SCENE_MODE.SCENE_STAGE)
			{
				{
					GameObject obj = GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/MenuScene/Shop");
					obj.SetActiveRecursively(false);
				}
				{
					GameObject obj = GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/MenuScene/Status");
					obj.SetActiveRecursively(false);
				}
				{
					GameObject obj = GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/MenuScene/Collection");
					obj.SetActiveRecursively(false);
				}
				{
					GameObject obj = GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/MenuScene/BGM_SE");
					obj.SetActiveRecursively(false);
				}
			}

			// Scenes in this list get no help line. Any other scene shows UIHelp at its own enum
			// value.
			if(NextScene == SCENE_MODE.SCENE_GARRIREX || NextScene == SCENE_MODE.SCENE_TITLE || NextScene == SCENE_MODE.SCENE_DBDISCOVERY || NextScene == SCENE_MODE.SCENE_BATTLE
				|| NextScene == SCENE_MODE.SCENE_XENLON || NextScene == SCENE_MODE.SCENE_MENU || NextScene == SCENE_MODE.SCENE_GETCOLLECTION
				|| NextScene == SCENE_MODE.SCENE_GETSENZ || NextScene == SCENE_MODE.SCENE_JALRIVIA || NextScene == SCENE_MODE.SCENE_EVLAVAN)
			{
				GameObject obj4 = Collection2DAnchor.transform.FindChild("MenuScene").gameObject;
				GameObject obj2 = obj4.transform.FindChild("Help").gameObject;
				obj2.SetActiveRecursively(false);
			}
			else
			{
				HelpMessageSet((int)NextScene);
			}

			// Scenes in this list show a Return button. RESULT uses the button07 sprite at x 418;
			// the others use the button06 sprite at x -418.
			if(NextScene == SCENE_MODE.SCENE_SPECIALSET || NextScene == SCENE_MODE.SCENE_SHOP ||NextScene == SCENE_MODE.SCENE_OPTION || NextScene == SCENE_MODE.SCENE_COLLECTION ||
                NextScene == SCENE_MODE.SCENE_QUEST || NextScene == SCENE_MODE.SCENE_STATUS || NextScene == SCENE_MODE.SCENE_RESULT)
			{
				GameObject obj4 = Collection2DAnchor.transform.FindChild("MenuScene").gameObject;
				GameObject obj2 = obj4.transform.FindChild("Return").gameObject;
				obj2.SetActiveRecursively(true);
				GameObject obj3 = obj2.transform.FindChild("Background").gameObject;
				UISlicedSprite Ss = obj3.GetComponent<UISlicedSprite>();
				if(NextScene == SCENE_MODE.SCENE_RESULT)
				{
					Ss.spriteName = "hanyou_button07_off";
					obj2.transform.localPosition = new Vector3(418,-228,0);
				}
				else
				{
					Ss.spriteName = "hanyou_button06_off";
					obj2.transform.localPosition = new Vector3(-418,-228,0);
				}
			}
			else
			{
				GameObject obj4 = Collection2DAnchor.transform.FindChild("MenuScene").gameObject;
				GameObject obj2 = obj4.transform.FindChild("Return").gameObject;
				obj2.SetActiveRecursively(false);
			}

			// Calls InitScene on the new panel. For battle, the white cover is cleared to alpha 0,
			// the music stops and the battle level loads asynchronously.
			if(NextScene != SCENE_MODE.SCENE_BATTLE && NextScene != SCENE_MODE.SCENE_MAX)
			{
				{
					GameObject obj = ProgressPanel.transform.FindChild(SceneChkList[(int)NextScene]).gameObject;
					obj.SendMessage("InitScene");
				}
			}
			else
				if(NextScene == SCENE_MODE.SCENE_BATTLE)
			{
				FadeColorSet(1,0);
				DbsSoundManager.GetInstance().StopBGM( DbsSoundStream.STOP_MODE.DEFAULT, 1.0f );
				StartCoroutine(BattleSceneLoad());
			}			

			// NowScene changes only here, so the next state 40 frees the panel that was just
			// shown.
			NowScene = NextScene;
			ButtonFlg = true;
			if(Loading2Flg)
			{
				WindowLoad2.SetActiveRecursively(false);
				Loading2Flg = false;
			}
			break;
		default:
			break;
		}
	}
	//---------------------------------------------------------------------------
	// function:	ステータス更新処理
	// param0:		表示するステータスの番号
	// return:		なし
	//---------------------------------------------------------------------------
	public void StatusViewSeting(int mode)
	{
		// Refreshes the status screen. It clamps experience to the last level's value, then finds
		// the level as the highest i+1 with StatusExp at or above LevelupData[i+1].Exp. With
		// thresholds 0, 100 and 250, experience 180 gives level 1.
		DbsCommonData				m_Data		= DbsCommonData.GetInstance();
        DbsMessageWindow MessWin = MessageWindow.GetComponent<DbsMessageWindow>();
		GameObject StatusScene = ProgressPanel.transform.FindChild(SceneChkList[(int)SCENE_MODE.SCENE_STATUSVIEW]).gameObject;
		StatusScene.SetActiveRecursively(true);
		StatusViesetDb(mode);


		if(m_Data.StatusExp > m_Data.LevelupData[DbsDataHeader.LEVELUP_MAX - 1].Exp)
		{
			m_Data.StatusExp = m_Data.LevelupData[DbsDataHeader.LEVELUP_MAX - 1].Exp;
		}

		int TempExpLevel = m_Data.StatusExpLevel;
		m_Data.StatusExpLevel = 0;
		for(int i = 0; i < (DbsDataHeader.LEVELUP_MAX -1) ; i++)
		{
			if(m_Data.StatusExp >= m_Data.LevelupData[i+1].Exp)
			{
				m_Data.StatusExpLevel = i+1;
			}
			else
			{
				break;
			}
		}


		GameObject bb = StatusScene.transform.FindChild("Status").gameObject;

		GameObject obj = bb.transform.FindChild("Progress Bar").gameObject;
		GameObject obj2 = bb.transform.FindChild("Progress Bar2").gameObject;

		UISlider Ss = obj.GetComponent<UISlider>();
		UISlider Ss2 = obj2.GetComponent<UISlider>();
		// A level change moves experience above the new threshold into AddStatusExp and pins
		// StatusExp to that threshold. For level 1 at 100 with 180 experience, AddStatusExp gains
		// 80. Both bars fill, and help message 20 shows once.
		if(TempExpLevel != m_Data.StatusExpLevel)
		{
			m_Data.AddStatusExp += m_Data.StatusExp - m_Data.LevelupData[m_Data.StatusExpLevel].Exp;
			m_Data.StatusExp = m_Data.LevelupData[m_Data.StatusExpLevel].Exp;
            MessWin.InitScene(11, 0);
            if (m_Data.HelpMessage[0] == false)
            {
                MessWin.InitScene(3, 20);
                m_Data.SetHelpMessage(0);
            }
			Ss.sliderValue = 1;
			Ss2.sliderValue = 1;
			if(m_Data.StatusExp > m_Data.LevelupData[DbsDataHeader.LEVELUP_MAX - 1].Exp)
			{
				m_Data.StatusExp = m_Data.LevelupData[DbsDataHeader.LEVELUP_MAX - 1].Exp;
				m_Data.AddStatusExp = 0;
			}
		}
		else
		{
			// When StatusExp equals the maximum, the level is the last one, so both bars fill
			// without reading the level past it. Otherwise bar one is progress within the level
			// and bar two adds pending experience, capped at 1. With thresholds 100 and 250,
			// StatusExp 160 and AddStatusExp 30, the bars are 0.4 and 0.6.
			if(m_Data.StatusExp == m_Data.LevelupData[DbsDataHeader.LEVELUP_MAX - 1].Exp)
			{
				Ss.sliderValue = 1;
				Ss2.sliderValue = 1;
			}
			else
			{
				Ss.sliderValue = ((float)(m_Data.StatusExp - m_Data.LevelupData[m_Data.StatusExpLevel].Exp)/(float)(m_Data.LevelupData[m_Data.StatusExpLevel+1].Exp - m_Data.LevelupData[m_Data.StatusExpLevel].Exp));
				if(m_Data.AddStatusExp + m_Data.StatusExp >= m_Data.LevelupData[m_Data.StatusExpLevel+1].Exp)
				{
					Ss2.sliderValue = 1;
				}
				else
				{
					Ss2.sliderValue = ((float)(m_Data.StatusExp + m_Data.AddStatusExp - m_Data.LevelupData[m_Data.StatusExpLevel].Exp)/(float)(m_Data.LevelupData[m_Data.StatusExpLevel+1].Exp - m_Data.LevelupData[m_Data.StatusExpLevel].Exp));
				}

			}
		}


		// Points granted are the level times LEVELUP_STATUSUP_MAX, and points spent are
		// StatusLevel plus AddStatusLevel over the four stats. ReqLevel is what remains and never
		// goes below 0. For example, level 2 with 3 per level gives 6, and 4 spent leaves 2.
		int MaxLevelPoint = 0;
		int ReqLevel = 0;
		for(int i = 0; i < 4; i++)
		{
			MaxLevelPoint += m_Data.StatusLevel[i];
			MaxLevelPoint += m_Data.AddStatusLevel[i];
		}
		if(MaxLevelPoint < m_Data.StatusExpLevel*DbsDataHeader.LEVELUP_STATUSUP_MAX)
		{
			ReqLevel = m_Data.StatusExpLevel*DbsDataHeader.LEVELUP_STATUSUP_MAX - MaxLevelPoint;
		}


		GameObject obj3 = bb.transform.FindChild("ExpNo").gameObject;

		UILabel lb = obj3.GetComponent<UILabel>();
		lb.text = ""+(m_Data.StatusExpLevel*DbsDataHeader.LEVELUP_STATUSUP_MAX - MaxLevelPoint);


		GameObject obj4 = bb.transform.FindChild("LevelNo").gameObject;
		UILabel lb2 = obj4.GetComponent<UILabel>();
		// Levels are stored from 0 but shown from 1.
		lb2.text = ""+(m_Data.StatusExpLevel+1);

		for(int i = 0; i < 4; i++)
		{
			// ステータス１
			GameObject StatusObj = bb.transform.FindChild("Status"+i).gameObject;
			GameObject LvupObj = StatusObj.transform.FindChild("LVUP").gameObject;

			// A stat at LevelCap-1 or above shows the LVUP marker and hides its up button. When no
			// points remain, the up button is hidden for every stat. The cap help message shows
			// once.
			if(ReqLevel == 0)
			{
				GameObject obj5 = StatusObj.transform.FindChild("UpButton").gameObject;
				obj5.SetActiveRecursively(false);
				if((m_Data.LevelupData[m_Data.StatusExpLevel].LevelCap-1) <= (m_Data.StatusLevel[i]+m_Data.AddStatusLevel[i]))
				{
					LvupObj.active = true;
                    if (m_Data.HelpMessage[6] == false)
                    {
                        MessWin.InitScene(3, 26);
                        m_Data.SetHelpMessage(6);
                    }
				}
				else
				{
					LvupObj.active = false;
				}
			}
			else
			{
				if((m_Data.LevelupData[m_Data.StatusExpLevel].LevelCap-1) > (m_Data.StatusLevel[i]+m_Data.AddStatusLevel[i]))
				{
					LvupObj.active = false;
				}
				else
				{
					GameObject obj5 = StatusObj.transform.FindChild("UpButton").gameObject;
					obj5.SetActiveRecursively(false);
					LvupObj.active = true;
                    if (m_Data.HelpMessage[6] == false)
                    {
                        MessWin.InitScene(3, 26);
                        m_Data.SetHelpMessage(6);
                    }
				}
			}

			GameObject NoObj = StatusObj.transform.FindChild("No").gameObject;
			UILabel NoLabel = NoObj.GetComponent<UILabel>();
			// Each value is the level table's base plus the stat's total level times a gain per
			// point; HP has its own gain constant.
			switch(i)
			{
			case 0:
				// ステータス１
				NoLabel.text = ""+(m_Data.LevelupData[m_Data.StatusExpLevel].Hp+((m_Data.StatusLevel[i]+m_Data.AddStatusLevel[i])*DbsDataHeader.LEVELUP_STATUSUP_POINT_HP));
				break;
			case 1:
				// ステータス２
				NoLabel.text = ""+(m_Data.LevelupData[m_Data.StatusExpLevel].Sp+((m_Data.StatusLevel[i]+m_Data.AddStatusLevel[i])*DbsDataHeader.LEVELUP_STATUSUP_POINT));
				break;
			case 2:
				// ステータス３
				NoLabel.text = ""+(m_Data.LevelupData[m_Data.StatusExpLevel].Atk+((m_Data.StatusLevel[i]+m_Data.AddStatusLevel[i])*DbsDataHeader.LEVELUP_STATUSUP_POINT));
				break;
			case 3:
				// ステータス４
				NoLabel.text = ""+(m_Data.LevelupData[m_Data.StatusExpLevel].Def+((m_Data.StatusLevel[i]+m_Data.AddStatusLevel[i])*DbsDataHeader.LEVELUP_STATUSUP_POINT));
				break;
			}

			GameObject obj7 = StatusObj.transform.FindChild("LvNo").gameObject;
			UILabel lb3 = obj7.GetComponent<UILabel>();
			lb3.text = ""+(m_Data.StatusLevel[i]+1+m_Data.AddStatusLevel[i]);
		}

		// Counts the stats with unconfirmed additions. With none, only the Senz button and the
		// current count are shown; with any, the OK and No buttons are shown instead.
		int Count = 0;
		for(int i = 0; i < 4; i++)
		{
			if(m_Data.AddStatusLevel[i] != 0)
			{
				Count++;
			}
		}
		GameObject OkButton = bb.transform.FindChild("ButtonOk").gameObject;
		GameObject NoButton = bb.transform.FindChild("ButtonNo").gameObject;
		GameObject SenzButton = bb.transform.FindChild("ButtonSenz").gameObject;
		if(Count == 0)
		{
			OkButton.SetActiveRecursively(false);
			NoButton.SetActiveRecursively(false);
			SenzButton.SetActiveRecursively(true);
			GameObject SenzObj = SenzButton.transform.FindChild("SenzLabel").gameObject;
			UILabel SenzLb = SenzObj.GetComponent<UILabel>();
			SenzLb.text = ""+m_Data.SenzCount;
		}
		else
		{
			OkButton.SetActiveRecursively(true);
			NoButton.SetActiveRecursively(true);
			SenzButton.SetActiveRecursively(false);
			GameObject OkBgObj = OkButton.transform.FindChild("Background").gameObject;
			UISlicedSprite OkSs = OkBgObj.GetComponent<UISlicedSprite>();
			OkSs.spriteName = "hanyou_korede_off";
		}
	}
	//---------------------------------------------------------------------------
	// function:	ドラゴンボール取得状態更新処理
	// param0:		表示するステータスの番号
	// return:		なし
	//---------------------------------------------------------------------------
	public void StatusViesetDb(int mode)
	{
		GameObject StatusScene = ProgressPanel.transform.FindChild(SceneChkList[(int)SCENE_MODE.SCENE_STATUSVIEW]).gameObject;

		GameObject DbScene = StatusScene.transform.FindChild("DbGet").gameObject;
		if(mode == 0)
		{
			DbScene.transform.localPosition = new Vector3(163.0f,15.0f,-5.0f);
		}
		else
		{
			DbScene.transform.localPosition = new Vector3(163.0f,15.0f,-5.0f);
		}

		DbsCommonData				m_Data		= DbsCommonData.GetInstance();
		GameObject DbScene2 = StatusScene.transform.FindChild("DbGet").gameObject;
		// Ball icons DB1 to DB7 map to DragonBall entries 0 to 6. An icon is shown only for an
		// entry equal to 1.
		for(int i = 1; i < 8; i++)
		{
			GameObject DbScene3 = DbScene2.transform.FindChild("DB"+i).gameObject;

			if(m_Data.DragonBall[i-1] == 1)
			{
				DbScene3.active = true;
			}
			else
			{
				DbScene3.active = false;
			}
		}
	}
	//---------------------------------------------------------------------------
	// function:	ステータス一時保存値クリア
	// param0:		なし
	// return:		なし
	//---------------------------------------------------------------------------
	public void ClearStatusValue()
	{
		// Sets bar one to 0 instead of recomputing it from StatusExp. Bar two still shows pending
		// experience, and both fill at the maximum.
		DbsCommonData				m_Data		= DbsCommonData.GetInstance();
		GameObject StatusScene = ProgressPanel.transform.FindChild(SceneChkList[(int)SCENE_MODE.SCENE_STATUSVIEW]).gameObject;

		GameObject bb = StatusScene.transform.FindChild("Status").gameObject;

		GameObject obj = bb.transform.FindChild("Progress Bar").gameObject;
		GameObject obj2 = bb.transform.FindChild("Progress Bar2").gameObject;

		UISlider Ss = obj.GetComponent<UISlider>();
		UISlider Ss2 = obj2.GetComponent<UISlider>();

		if(m_Data.StatusExp == m_Data.LevelupData[DbsDataHeader.LEVELUP_MAX - 1].Exp)
		{
			Ss.sliderValue = 1;
			Ss2.sliderValue = 1;
		}
		else
		{
			Ss.sliderValue = 0;
			if(m_Data.AddStatusExp + m_Data.StatusExp >= m_Data.LevelupData[m_Data.StatusExpLevel+1].Exp)
			{
				Ss2.sliderValue = 1;
			}
			else
			{
				Ss2.sliderValue = ((float)(m_Data.StatusExp + m_Data.AddStatusExp - m_Data.LevelupData[m_Data.StatusExpLevel].Exp)/(float)(m_Data.LevelupData[m_Data.StatusExpLevel+1].Exp - m_Data.LevelupData[m_Data.StatusExpLevel].Exp));
			}
		}
	}
	//---------------------------------------------------------------------------
	// function:	初期シーンスタート
	// param0:		なし
	// return:		なし
	//---------------------------------------------------------------------------
	public void StartDefultScene()
	{
		// A non-empty startManager loads the battle models and uses the 1000/1100 startup states.
		// An empty one starts the normal transition to SCENE_GARRIREX.
		if( !startManager.Equals("") )
		{
			DbsFileLoadMng				m_FileLoad	= DbsFileLoadMng.GetInstance();
			StartCoroutine(m_FileLoad.ButtleModelLoad());
			ChangeScene = 1000;
		}
		else
		{
			SetNextSceneNo(SCENE_MODE.SCENE_GARRIREX);
		}
	}
	//-------------------------------------------------
	//  Battleシーンロード
	//-------------------------------------------------
	private IEnumerator BattleSceneLoad()
	{
		// Setting ChangeScene to 0 first keeps Update idle during the load. The references are
		// nulled because their objects belong to the level being replaced;
		// MainMenuButtonColorChange checks for null.
		ChangeScene = 0;
		ProgressCamera = null;
		ProgressPanel = null;
		PanelLevel9Bg = null;
		PanelCollection = null;
		Collection3D = null;
		StatusViewScene = null;
		// Loads level index 1 asynchronously and checks once a frame until it is done, then starts
		// the battle through the BattleManager object.
		AsyncOperation asyncop = Application.LoadLevelAsync(1);
		while (!asyncop.isDone) {
			yield return new WaitForEndOfFrame();
		}
		GameObject.Find("BattleManager").SendMessage("StartScene", SendMessageOptions.RequireReceiver);
	}
	//---------------------------------------------------------------------------
	// function:	ヘルプ用メッセージセット
	// param0:		ヘルプ番号
	// return:		なし
	//---------------------------------------------------------------------------
	public void HelpMessageSet(int HelpNo)
	{
		// UIHelp is indexed by the scene's enum value passed in by state 50.
		DbsCommonData				m_Data		= DbsCommonData.GetInstance();
		GameObject obj4 = Collection2DAnchor.transform.FindChild("MenuScene").gameObject;
		GameObject obj2 = obj4.transform.FindChild("Help").gameObject;
		obj2.SetActiveRecursively(true);
		GameObject Help = obj2.transform.FindChild("Label").gameObject;
		UILabel lb = Help.GetComponent<UILabel>();
		lb.text = m_Data.UIHelp[HelpNo];
	}
	//---------------------------------------------------------------------------
	// function:	シーン切替わり時メインメニュー表示切替え処理
	// param0:		なし
	// return:		なし
	//---------------------------------------------------------------------------
	private void MainMenuButtonColorChange()
	{
		// Sets the Shop, Status, Collection and BGM_SE sprites to their _on versions only when
		// NextScene is that button's scene.
		if(ProgressPanel == null)
		{
			return;
		}
		GameObject MainMenu = ProgressPanel.transform.FindChild("MenuScene").gameObject;

		{
			GameObject obj = MainMenu.transform.FindChild("Shop").gameObject;
			GameObject obj2 = obj.transform.FindChild("Background").gameObject;
			UISlicedSprite Ss = obj2.GetComponent<UISlicedSprite>();

			if(NextScene == SCENE_MODE.SCENE_SHOP)
			{
				Ss.spriteName = "hanyou_button02_on";
			}
			else
			{
				Ss.spriteName = "hanyou_button02_off";
			}

		}

		{
			GameObject obj = MainMenu.transform.FindChild("Status").gameObject;
			GameObject obj2 = obj.transform.FindChild("Background").gameObject;
			UISlicedSprite Ss = obj2.GetComponent<UISlicedSprite>();

			if(NextScene == SCENE_MODE.SCENE_STATUS)
			{
				Ss.spriteName = "hanyou_button03_on";
			}
			else
			{
				Ss.spriteName = "hanyou_button03_off";
			}
		}

		{
			GameObject obj = MainMenu.transform.FindChild("Collection").gameObject;
			GameObject obj2 = obj.transform.FindChild("Background").gameObject;
			UISlicedSprite Ss = obj2.GetComponent<UISlicedSprite>();

			if(NextScene == SCENE_MODE.SCENE_COLLECTION)
			{
				Ss.spriteName = "hanyou_button04_on";
			}
			else
			{
				Ss.spriteName = "hanyou_button04_off";
			}
		}

		{

			GameObject obj = MainMenu.transform.FindChild("BGM_SE").gameObject;
			GameObject obj2 = obj.transform.FindChild("Background").gameObject;
			UISlicedSprite Ss = obj2.GetComponent<UISlicedSprite>();

			if(NextScene == SCENE_MODE.SCENE_OPTION)
			{
				Ss.spriteName = "hanyou_button05_on";
			}
			else
			{
				Ss.spriteName = "hanyou_button05_off";
			}
		}
	}
	//---------------------------------------------------------------------------
	// function:	フェード制御
	// param0:		モード0:黒　モード1:白
	// return:		なし
	//---------------------------------------------------------------------------
	public void FadeColorSet(int mode,float Count)
	{
		// RGB stays white and only alpha changes; the black look comes from the WindowBlack sprite
		// itself.
		if(mode == 0)
		{
			UISlicedSprite	Ss1		= WindowBlack.GetComponent<UISlicedSprite>();
			Ss1.color = new Color (1.0f, 1.0f, 1.0f,Count);

		}
		else
		{
			UISlicedSprite	Ss1		= WindowWhite.GetComponent<UISlicedSprite>();
			Ss1.color = new Color (1.0f, 1.0f, 1.0f,Count);
		}
	}
	
	/**
	 * Unityのシステムレベルのフェード処理
	 * フェード処理の後に、任意の関数をコール
	 * 
	 * @in int	type		フェード処理のタイプ 0:フェードイン(1->0) 1:フェードアウト(0->1)
	 **/
	public void setSystemFadeStart(int type, float time , GameObject target, string function)
	{
		// Runs outside ChangeScene and can overlap a state-machine fade, since both write
		// WindowWhite.
		StartCoroutine(StartSystemFade(type, time, target, function));
	}

	IEnumerator StartSystemFade(int type, float time , GameObject target, string function)
	{
		UISlicedSprite	Ss1		= WindowWhite.GetComponent<UISlicedSprite>();
		float wktime = 0.0f;
		float alpha = 1.0f;

		// Alpha is elapsed time over time, so it can go slightly past 1 on the last frame before
		// the loop ends. When time is 0 or less the loop is skipped. Type 0 then ends at 0 and
		// type 1 at 1; any other type keeps the rising values and gets no final set.
		while(wktime < time)
		{
			wktime += Time.deltaTime;
			alpha = wktime/time;

			if( type == 0 ){
				Ss1.color = new Color (1.0f, 1.0f, 1.0f, 1.0f-alpha);
			}
			else{
				Ss1.color = new Color (1.0f, 1.0f, 1.0f,        alpha);
			}
			yield return 0;
		}

		if( type == 0 ){
			Ss1.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		}
		else if( type == 1 ){
			Ss1.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		}

		// Calls the named method on target once the fade is finished, using SendMessage's default
		// options, which need a receiver.
		target.SendMessage(function);
	}
}

/*
 * Runs one touch-driven battle between a player actor and an enemy actor, with PlayMaker state
 * machines handling cutscenes, camera and input modes. StartScene launches the InitGameStart
 * coroutine, which hands scene objects to the FSMs, loads quest data, prepares both actors and the
 * map, and then sends PROLOGUE to EventPfsm. From then on, FSM-driven callbacks such as
 * endPrologue and SpecialEnd resume fighting, and StartSpecial, the QTE starters, downEnemy,
 * winGame and loseGame pause it. Update counts down the quest timer, keeps the charge or gesture
 * marker under the held finger, and ticks both actors' AI while aiflg is set. On finger release,
 * the touch becomes a swipe and a raycast hit test that chooses one attack.
 */
using System;
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;
using Zalledex.dbsp;

public class DbsBattleManager : MonoBehaviour {

	/// <summary>
	/// Coarse battle phase. The transition methods below set it, and here only iSBattle reads it.
	/// </summary>
	public MANAGER_STATE state = MANAGER_STATE.PROLOGUE;

	/// <summary>
	/// Receives the phase events (PROLOGUE, BATTLE_WAIT, the win and lose names) and is given scene
	/// objects and quest values as FSM variables by setUpPfm and loadQuestData.
	/// </summary>
	public PlayMakerFSM EventPfsm;
	/// <summary>
	/// The finger handlers check this for null. StartSpecial, SpecialEnd, ChangeInput and the QTE
	/// starters send to it directly, so they need it assigned.
	/// </summary>
	public PlayMakerFSM InputPfsm;
	/// <summary>
	/// Only a caster named p1 sends its special event here; any other caster name goes to
	/// specialEnemyPfsm.
	/// </summary>
	public PlayMakerFSM specialPlayerPfsm;
	public PlayMakerFSM specialEnemyPfsm;
	/// <summary>
	/// Gets INIT_BATTLE when fighting resumes and SP_WAIT when it pauses. Its GameObject is also
	/// handed to the other FSMs as their camera variable.
	/// </summary>
	public PlayMakerFSM cameraPfsm;

	public Camera camera2d;
	public GestureSystem gesturesystem;

	public GameObject ground;
	public GameObject sky;
	/// <summary>
	/// Parent whose children kidanDestroy removes whenever a special starts, the enemy goes down or
	/// the game ends.
	/// </summary>
	public GameObject kidanlist;

	/// <summary>
	/// Both senzu windows are only handed to EventPfsm in setUpPfm.
	/// </summary>
	public GameObject usesenzuwindow;
	public GameObject buysenzuwindow;

	public GameObject enemyActor;
	public GameObject playerActor;

	/// <summary>
	/// Passed to each actor's setUpBattle. noStamina matches the reported name against these two,
	/// while StartSpecial and setMissCollider compare with the literal p1 instead.
	/// </summary>
	public String nameOfPlayerOne;
	public String nameOfPlayerTwo;

	/// <summary>
	/// On finger up the hit-test targets are tried in a fixed order. The near ones use a short ray,
	/// and the far ones use a long ray that ignores hits closer than 6 units.
	/// </summary>
	public GameObject headObject;
	public GameObject bodyObject;
	public GameObject farObject;
	public GameObject nearmissObject;
	public GameObject farmissObject;
	/// <summary>
	/// Used by setMissCollider to turn collisions with a given collider on or off.
	/// </summary>
	public Collider playerfarcollider;
	public Collider controlcollider;

	public GameObject effect_base;
	/// <summary>
	/// Left and right punch effect prefabs, spawned at chargepos for 0.5 s.
	/// </summary>
	public GameObject punchLObject;
	public GameObject punchRObject;

	public GameObject hookLObject;
	public GameObject hookRObject;
	/// <summary>
	/// Fixed spawn point for the hook hit and hook guard effects, which do not use HitPos.
	/// </summary>
	public GameObject hookhitposition;

	/// <summary>
	/// Prefab instantiated by setGestureLineFlg as the line that follows the finger.
	/// </summary>
	public GameObject gesturelineobject;

	/// <summary>
	/// Hit and guard effect prefabs, spawned at the last recorded HitPos.
	/// </summary>
	public GameObject hitObject;
	public GameObject guardObject;
	/// <summary>
	/// Follows the finger while charging, and punch effects spawn wherever it was last placed.
	/// </summary>
	public GameObject chargepos;
	/// <summary>
	/// Parent of each gesture line instance.
	/// </summary>
	public GameObject gesturepos;

	public DbsBattleUi ui;
	public DbsGameEnd gameendmanager;
	public DbsQteManager qtepanel;

	/// <summary>
	/// While true, Update subtracts each frame's time from remainingtime and pushes it to the UI.
	/// </summary>
	private bool timeflg = false;
	private float remainingtime;
	/// <summary>
	/// Reset to 0 by startCharge and grows every frame while charge_flg is set.
	/// </summary>
	private float chargetime;

	/// <summary>
	/// Index of the current enemy in the quest. loadQuestData sets it to 0, each defeated enemy
	/// adds 1, and both getEnemyNo and loadEnemyFromPopCount take it.
	/// </summary>
	public int popcount;
	/// <summary>
	/// Minimum horizontal travel, in finger-position units, for a quick release to count as a
	/// swipe. Example: down at x 100 and up at x 101.6 gives 1.6 &gt; 1.5, which is a right swipe
	/// if the finger was held under 0.5 s.
	/// </summary>
	public float asobiswipe =1.5f;
	/// <summary>
	/// Speed handed to iTween for the endless sky rotation started in loadGroundData.
	/// </summary>
	public float skyspeed = 0.3f;

	/// <summary>
	/// Gates the per-frame AIUpdate of both actors. It is cleared whenever a special, defeat or
	/// game end pauses the fight.
	/// </summary>
	private bool aiflg ;
	private bool charge_flg;
	private bool gesture_flg;
	/// <summary>
	/// Finger being tracked. It starts at -1 and is set by a finger down that counts as a battle
	/// touch.
	/// </summary>
	private int tmpfingerIndex;

	private Vector3 TouchPos;
	/// <summary>
	/// Point recorded by the last successful CheckNearAttack or CheckFarAttack. A failed check
	/// leaves the previous value, which the hit and guard effects then reuse.
	/// </summary>
	private Vector3 HitPos;

	/// <summary>
	/// Chooses what changeGround toggles while a special plays.
	/// </summary>
	public SPECIALEFFECTTYPE specialeffecttype = SPECIALEFFECTTYPE.NONE;

	private GameObject gestureline;

	// ================
	// ==== 起動処理 ====
	// ================
	void Start() {
		// Only clears input and timer flags. Loading and starting the battle happen in StartScene.
		aiflg = false;
		timeflg = false;

		charge_flg = false;
		tmpfingerIndex = -1;
		pushbutton = false;
	}

	/// <summary>
	/// Loads battle and sound data into the shared DbsCommonData instance before starting the setup
	/// coroutine, because InitGameStart reads the quest data that this call prepares.
	/// </summary>
	void StartScene()
	{
		state = MANAGER_STATE.PROLOGUE;

		DbsCommonData commondata = DbsCommonData.GetInstance();

		commondata.LoadSetBattleData();
		commondata.SetSoundData(1);

		StartGame();

	}

	/// <summary>
	/// Forwarded by name through SendMessage, so the player object needs a ChangeMode method to
	/// receive it.
	/// </summary>
	void PushButton()
	{
		playerActor.SendMessage("ChangeMode");
	}

	// ============
	// ==== 更新 ====
	// ============
	void Update () {

		// Skips frames with no elapsed time, such as when timeScale is 0, so the timer, markers
		// and AI all freeze while paused.
		if(Time.deltaTime <= 0)
			return;

		if(timeflg){
			remainingtime -= Time.deltaTime;
			ui.setViewTime(remainingtime);
			// Example: remainingtime 0.01 minus a 0.016 s frame gives -0.006. The UI shows that
			// value once, noTime decides win or lose, and clearing the flag keeps noTime from
			// running again on later frames.
			if(remainingtime <= 0){
				this.noTime();
				this.timeflg = false;
			}
		}

		// Charging wins over the gesture line, so only one marker follows the finger each frame.
		// Both cast 20 units on the same mask (charge through the main camera, the line through
		// camera2d), and a ray that hits nothing moves the marker to the origin, because getRayPos
		// returns zero.
		if(charge_flg) {
			chargetime += Time.deltaTime;
			FingerGestures.Finger finger = FingerGestures.GetFinger(tmpfingerIndex);
			TouchPos = this.getRayPos(Camera.main.ScreenPointToRay(finger.Position), 20, 0x800);
			this.chargepos.transform.position = TouchPos;
		}else if(gesture_flg) {
			FingerGestures.Finger finger = FingerGestures.GetFinger(tmpfingerIndex);
			TouchPos = this.getRayPos(this.camera2d.ScreenPointToRay(finger.Position), 20, 0x800);
			this.gestureline.transform.position = TouchPos;
		}


		// Player AI runs before enemy AI every frame while fighting is active.
		if(this.aiflg) {
			
			DbsActorController player = playerActor.GetComponent<DbsActorController>();
	 		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
			player.AIUpdate();
			enemy.AIUpdate();
		
		}
	}

	/// <summary>
	/// No-op when the flag already matches, so repeated true calls do not stack instances. Turning
	/// it on destroys any leftover line first and parents a fresh one under gesturepos; turning it
	/// off destroys the current one.
	/// </summary>
	private void setGestureLineFlg(bool flg)
	{
		if(flg == gesture_flg)
			return;

		if(flg) {
			if(this.gestureline != null)
				GameObject.Destroy(this.gestureline);
			this.gestureline = GameObject.Instantiate(this.gesturelineobject) as GameObject;
			this.gestureline.transform.parent = this.gesturepos.transform;
			
		}else{
			GameObject.Destroy(this.gestureline);
		}
		gesture_flg = flg;
	}

	/// <summary>
	/// Makes col pass through both miss targets and the control collider. It also passes through
	/// playerfarcollider only for name p1, and for any other name that pair's collisions are
	/// re-enabled by passing false.
	/// </summary>
	public void setMissCollider(Collider col, string name)
	{
		Physics.IgnoreCollision(col, nearmissObject.GetComponent<BoxCollider>());
		Physics.IgnoreCollision(col, farmissObject.GetComponent<BoxCollider>());
		Physics.IgnoreCollision(col, controlcollider);
		if(name.Equals("p1")){
			Physics.IgnoreCollision(col, playerfarcollider);
		} else {
			Physics.IgnoreCollision(col, playerfarcollider, false);
		}

	}

	/// <summary>
	/// A touch counts as a battle touch only if a 10-unit ray through camera2d hits nothing on the
	/// mask. Touches that do hit leave pushbutton false, so the matching finger up is ignored.
	/// </summary>
	void FingerGestures_OnFingerDown (int fingerIndex, Vector2 fingerPos) {
		
		Ray ray = camera2d.ScreenPointToRay(fingerPos);		
		// Cleared on every press, so a release only acts on the press just before it.
		this.pushbutton = false;

		RaycastHit rayhit;
		if (!Physics.Raycast(ray, out rayhit, 10, 512))
		{
			this.pushbutton = true;
			this.tmpfingerIndex = fingerIndex;
			
			// Places the charge marker at once, so it is in position before Update begins tracking
			// the finger.
			TouchPos = this.getRayPos(Camera.main.ScreenPointToRay(fingerPos), 20, 0x800);
			this.chargepos.transform.position = TouchPos;
			
			playerActor.SendMessage("startAttack");
			
			// Saved for the swipe distance test in FingerGestures_OnFingerUp.
			this.downFingerPos = fingerPos;
			if(this.InputPfsm != null)
				this.InputPfsm.SendEvent("EVENT_DOWN");
		}
	}

	/// <summary>
	/// Update moves chargepos to the finger, and chargetime counts up from 0, until
	/// releaseChargeAttack clears the flag.
	/// </summary>
	public void startCharge()
	{

		this.charge_flg = true;

		this.chargetime = 0;
	}

	/// <summary>
	/// Adapts the FingerGestures event object to the handler that takes index, position and hold
	/// time.
	/// </summary>
	void OnFingerUp(FingerUpEvent e)
	{
		FingerGestures.Finger finger = e.Finger;
		this.FingerGestures_OnFingerUp(finger.Index, finger.Position, e.TimeHeldDown);
	}

	void OnFingerDown(FingerDownEvent e)
	{
		FingerGestures.Finger finger = e.Finger;
		this.FingerGestures_OnFingerDown(finger.Index, finger.Position);
	}

	private Vector2 downFingerPos;

	/// <summary>
	/// A release may first trigger a swipe, and then it always runs the hit test, which picks
	/// exactly one outcome. The order is head, body, far target, near miss, far miss, and otherwise
	/// releaseCharge.
	/// </summary>
	void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		if(!this.pushbutton)
			return;

		//ゲームがストップしているときはリターン
		if(Time.timeScale <= 0)
			return;

		DbsActorController actor = playerActor.GetComponent<DbsActorController>();

		// Example: down at x 200 and up at x 150 is a travel of 50, so holding for 0.3 s swipes
		// left. Holding for 0.6 s gives no swipe, but the attack test below still runs.
		if(this.asobiswipe < Mathf.Abs(fingerPos.x - this.downFingerPos.x) && timeHeldDown < 0.5f){
			if(this.downFingerPos.x < fingerPos.x){
				actor.Swipe("right");
			}else{
				actor.Swipe("left");
			}
		}

		if(this.InputPfsm != null)
			this.InputPfsm.SendEvent("EVENT_UP");


		// The charge marker stops following before the attack is chosen, so punch effects appear
		// at the last tracked point.
		releaseChargeAttack();

		// Check for near distance attack
		if (CheckNearAttack(fingerPos, headObject)) {
			actor.attackTarget("head", this.HitPos);
		}else if (CheckNearAttack(fingerPos, bodyObject)) {
			actor.attackTarget("body", this.HitPos);
		}else if (CheckFarAttack(fingerPos, farObject))
		{
			actor.EnergyAttack();
			
		}else if(CheckNearAttack(fingerPos, nearmissObject)){
			actor.attackTarget("miss", this.HitPos);
		}else if(CheckFarAttack(fingerPos, farmissObject)){
			actor.EnergyMissAttack(this.HitPos);
		}else{
			// Nothing was hit, so the charge is released with no target.
			playerActor.SendMessage("releaseCharge");
		}


	}
	
	public void releaseChargeAttack()
	{
		this.charge_flg = false;		
	}

	/// <summary>
	/// Casts from the main camera through the touch point for at most 6 units on its mask. Only the
	/// first collider hit is compared, so anything in front of requiredObject blocks it. On success
	/// it stores the hit point in HitPos.
	/// </summary>
	private bool CheckNearAttack(Vector2 fingerPos, GameObject requiredObject) {
		
		Ray ray = Camera.main.ScreenPointToRay(fingerPos);
		RaycastHit rayhit;
		
		if (!Physics.Raycast(ray, out rayhit, 6, 1024))
			return false;
		
		if (rayhit.collider.gameObject != requiredObject)
			return false;
		
		this.HitPos = rayhit.point;
		return true;
	}
	
	/// <summary>
	/// The pos argument is overwritten with HitPos, so the effect appears at the last recorded hit
	/// point whatever the caller passes. It is destroyed after 0.5 s.
	/// </summary>
	public void popHitObject(Vector3 pos)
	{
		pos = this.HitPos;

		GameObject target_obj = GameObject.Instantiate(this.hitObject) as GameObject;
		target_obj.transform.position = pos;
		Destroy(target_obj, 0.5f);
	}

	//フック時のエフェクト生成
	public void popHitHookObject()
	{
		// Hook hits spawn at the fixed hookhitposition instead of HitPos.
		GameObject target_obj = GameObject.Instantiate(this.hitObject) as GameObject;
		target_obj.transform.position = this.hookhitposition.transform.position;
		GameObject.Destroy(target_obj, 0.5f);
	}
	
	/// <summary>
	/// Guard version of popHitObject. It also ignores pos and uses HitPos.
	/// </summary>
	public void popGuardObject(Vector3 pos)
	{
		pos = this.HitPos;
		
		GameObject target_obj = GameObject.Instantiate(this.guardObject) as GameObject;
		target_obj.transform.position = pos;
		Destroy(target_obj, 0.5f);
	}

	/// <summary>
	/// Guard version of popHitHookObject, spawned at hookhitposition.
	/// </summary>
	public void popHookGuardObject()
	{
		GameObject target_obj = GameObject.Instantiate(this.guardObject) as GameObject;
		target_obj.transform.position = this.hookhitposition.transform.position;
		GameObject.Destroy(target_obj, 0.5f);
	}

	public void popCombDisplay(int count, string name)
	{
		this.ui.setDisplayComb(count, name);
	}

	/// <summary>
	/// Any type other than left, including unexpected strings, spawns the right-hand effect. Both
	/// sides spawn at chargepos and last 0.5 s.
	/// </summary>
	public void PunchObject(string type)
	{
		
		if(type.Equals("left")) {
			
			GameObject target_obj = GameObject.Instantiate(this.punchLObject) as GameObject;
			target_obj.transform.position = this.chargepos.transform.position;
			Destroy(target_obj, 0.5f);
		}else{
			GameObject target_obj = GameObject.Instantiate(this.punchRObject) as GameObject;
			target_obj.transform.position = this.chargepos.transform.position;
			GameObject.Destroy(target_obj, 0.5f);
		}
	}

	/// <summary>
	/// Plays a UI event effect, HOOKLEFT or HOOKRIGHT, rather than spawning a prefab. Any type
	/// other than left falls to HOOKRIGHT.
	/// </summary>
	public void HookObject(string type)
	{
		
		if(type.Equals("left")) {

			this.ui.StartEventEffect("HOOKLEFT");

		}else{

			this.ui.StartEventEffect("HOOKRIGHT");
		}
	}

	/// <summary>
	/// Casts up to 100 units on its own mask and rejects hits nearer than 6, where
	/// CheckNearAttack's ray stops. Example: a hit on farObject at 4.2 units returns false, while
	/// one at 30 units stores the point and returns true.
	/// </summary>
	private bool CheckFarAttack(Vector2 fingerPos, GameObject requiredObject) {
		
		Ray ray = Camera.main.ScreenPointToRay(fingerPos);
		RaycastHit rayhit;
		
		if (!Physics.Raycast(ray, out rayhit, 100, 16384))
			return false;

		if(rayhit.distance < 6){
			return false;
		}
		
		if (rayhit.collider.gameObject != requiredObject)
			return false;
		
		this.HitPos = rayhit.point;
		return true;
	}
	
	/// <summary>
	/// Returns the hit point, or (0,0,0) when nothing is hit, so callers cannot tell a miss from a
	/// hit at the origin.
	/// </summary>
	private Vector3 getRayPos(Ray ray, float distance, int mask)
	{
		RaycastHit rayhit;
		
		if (Physics.Raycast(ray, out rayhit, distance, mask)){
			return rayhit.point;
		}
		
		return new Vector3(0,0,0);
	}

	/// <summary>
	/// Same raycast as getRayPos but only reports whether anything on the mask lies within
	/// distance.
	/// </summary>
	private bool isRayPos(Ray ray, float distance, int mask)
	{
		RaycastHit rayhit;
		
		if (Physics.Raycast(ray, out rayhit, distance, mask)){
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only between a battle-touch press and the next press. FingerGestures_OnFingerUp returns
	/// early unless it is set.
	/// </summary>
	private bool pushbutton = false;

	// ボタンが押される
	void ClickSpecial()
	{
		// Ignored while the game is paused, the same as finger release.
		if(Time.timeScale <= 0)
			return;
		
		playerActor.SendMessage("ChangeModeSpecial");
	}

	void ReleaseSpecial()
	{
	}

	/// <summary>
	/// Guard starts with a direct call on the controller, while ReleaseGuard ends it through
	/// SendMessage by method name.
	/// </summary>
	void PushGuard()
	{
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		player.Action_Guard();
	}
	
	void ReleaseGuard()
	{
		playerActor.SendMessage("endGuard");
	}

	/// <summary>
	/// Accumulation starts directly on the controller and is ended by name through SendMessage in
	/// ReleaseAccumulate.
	/// </summary>
	void PushAccumulate()
	{
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		player.Accumulate();
	}

	void ReleaseAccumulate()
	{
		playerActor.SendMessage("endAccumulate");
	}

	void PushChargeAttack()
	{
	}

	/// <summary>
	/// Unlike releaseChargeAttack with a lower-case r, which only clears charge_flg, this asks the
	/// player to end accumulation, the same as ReleaseAccumulate.
	/// </summary>
	void ReleaseChargeAttack()
	{
		playerActor.SendMessage("endAccumulate");
	}

	/// <summary>
	/// Current map instances. loadGroundData destroys and replaces them, and resetGround expects
	/// groundobj to exist.
	/// </summary>
	private GameObject groundobj;
	private GameObject skyobj;

	// -----------
	// ゲームをスタート
	// -----------
	void StartGame()
	{
		// Setup spans several frames, so it runs as a coroutine.
		StartCoroutine(this.InitGameStart());
	}

	/// <summary>
	/// Only toggles counting. remainingtime is neither reset nor refilled here.
	/// </summary>
	private void startTime()
	{
		this.timeflg = true;
	}
	
	private void stopTime()
	{
		this.timeflg = false;
	}

	/// <summary>
	/// Shakes the ground container, not the map instance under it, by up to (10,10,20) in local
	/// space for time seconds. It ignores timeScale, so it runs even when game time is stopped.
	/// </summary>
	public void shakeGround(float time)
	{
		Hashtable hashtable = new Hashtable();
		
		hashtable.Add("amount", new Vector3(10f, 10f, 20f));
		hashtable.Add("time", time);
		hashtable.Add("islocal", true);
		hashtable.Add("ignoretimescale", true);
		iTween.ShakePosition(this.ground, hashtable);
	}

	/// <summary>
	/// Resets the enemy index and fills the timer from the quest's MaxTime. It also writes
	/// TutorialID into EventPfsm, so EventPfsm must be assigned before this runs.
	/// </summary>
	private void loadQuestData()
	{
		DbsCommonData commondata = DbsCommonData.GetInstance();

		this.popcount = 0;
		this.remainingtime = commondata.getQuestData().MaxTime;
		commondata.getQuestData().debugPrint();
		this.EventPfsm.FsmVariables.GetFsmInt("TutorialID").Value = (int)commondata.getQuestData().TutorialID;
	}

	/// <summary>
	/// Swaps in the map and sky for the quest's BattleIcon id at local origin under ground and sky.
	/// It then starts an endless linear 360-degree y rotation of the sky at skyspeed, which follows
	/// timeScale and so stops when the game pauses.
	/// </summary>
	private void loadGroundData()
	{
		if(this.groundobj != null)
			GameObject.Destroy(this.groundobj);
		if(this.skyobj != null)
			GameObject.Destroy(this.skyobj);
		
		int bgid = DbsCommonData.GetInstance().getQuestData().BattleIcon;
		this.groundobj = DbsCommonData.GetInstance().getMapData(bgid);
		this.groundobj.transform.parent = this.ground.transform;
		this.groundobj.transform.localPosition = new Vector3(0,0,0);
		this.groundobj.transform.localRotation = new Quaternion(0,0,0,0);
		
		this.skyobj = DbsCommonData.GetInstance().getSkyMapData(bgid);
		this.skyobj.transform.parent = this.sky.transform;
		this.skyobj.transform.localPosition = new Vector3(0,0,0);
		this.skyobj.transform.localRotation = new Quaternion(0,0,0,0);
		
		Hashtable hashtable = new Hashtable();
		
		hashtable.Add("y", 360f);
		hashtable.Add("speed", this.skyspeed);
		hashtable.Add("islocal", true);
		hashtable.Add("easetype", iTween.EaseType.linear);
		hashtable.Add("looptype", iTween.LoopType.loop);
		hashtable.Add("ignoretimescale", false);
		iTween.RotateAdd(skyobj, hashtable);
	}

	/// <summary>
	/// Removes any iTween left on the map instance and snaps it back under ground at its local
	/// origin. It needs loadGroundData to have run first.
	/// </summary>
	public void resetGround()
	{
		iTween tween = this.groundobj.GetComponent<iTween>();
		if(tween != null)
			GameObject.Destroy(tween);
		
		this.groundobj.transform.parent = this.ground.transform;
		this.groundobj.transform.localPosition = new Vector3(0,0,0);
		this.groundobj.transform.localRotation = new Quaternion(0,0,0,0);
	}

	/// <summary>
	/// Order matters: FSM variables are set first, and quest data is loaded before the UI shows the
	/// time and before the enemy is loaded by popcount. Each yield of 0 waits one frame, and
	/// together with GC.Collect between the heavy loads, this spreads the work across frames.
	/// </summary>
	private IEnumerator InitGameStart() {
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();

		// PFSM側にオブジェクトセット
		this.setUpPfm();

		// クエストのロード情報を読み込む
		this.loadQuestData();
		
		yield return 0;

		// UIのセットアップ
		ui.setViewTime(this.remainingtime);
		ui.setUp();

		# region battle初期化
		// プレイヤー、エネミーそれぞれ初期化
		player.setUpBattle(this, this.nameOfPlayerOne);
		enemy.setUpBattle(this, this.nameOfPlayerTwo);

		GC.Collect();

		// 敵表示、ロード
		enemy.loadEnemyFromPopCount(this.popcount);
		yield return 0;
		GC.Collect();
		yield return 0;

		player.setPlayer(DbsCommonData.GetInstance().getQuestData().PlayerModelNo);
		yield return 0;
		GC.Collect();
		yield return 0;
		
		// 体力初期化
		player.initTairyoku(player.actordata.Hp);
		enemy.initTairyoku(enemy.actordata.Hp);
		#endregion
		// バトルフィールド初期化
		this.loadGroundData();
		yield return 0;

		// シーンをフェードイン
		DbsSceneMng.GetInstance().FadeInSet(1.0f);
		
		GC.Collect();
		yield return 0;

		#region battle開始
		// 攻撃開始
		yield return StartCoroutine(player.startBattle());
		// Nested coroutines run one after the other, so the enemy's startBattle begins only after
		// the player's has finished.
		yield return StartCoroutine(enemy.startBattle());


		yield return 0;

		// BGM再生
		actPlayBgm ();

		yield return 0;
		// イベント開始
		this.EventPfsm.SendEvent("PROLOGUE");
		#endregion
	}

	/// <summary>
	/// Starts the quest's first BGM. checkRemainingEnemy may later switch to Bgm2.
	/// </summary>
	private void actPlayBgm()
	{
		DbsQuestData qdata = DbsCommonData.GetInstance().getQuestData();
		DbsSoundManager.GetInstance().PlayBGM(qdata.Bgm1, DbsSoundStream.STOP_MODE.DEFAULT,0,0.5f);
	}

	// -----------
	// プロローグ終了
	// -----------
	private void endPrologue()
	{
		// Leaves the prologue with both actors at near range and starts AI and the timer.
		// endPrologueFar below does the same but calls StartFar.
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		
		player.StartNear();
		enemy.StartNear();

		this.cameraPfsm.SendEvent("INIT_BATTLE");

		this.aiflg = true;
		
		this.startTime();
		
		this.EventPfsm.SendEvent("BATTLE_WAIT");
		
		this.state = MANAGER_STATE.BATTLE;

	}

	private void endPrologueFar()
	{
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		
		player.StartFar();
		enemy.StartFar();
		
		this.cameraPfsm.SendEvent("INIT_BATTLE");
		
		this.aiflg = true;
		
		this.startTime();
		
		this.EventPfsm.SendEvent("BATTLE_WAIT");
		
		this.state = MANAGER_STATE.BATTLE;
		
	}

	// -----------
	// シエンズ使用終了
	// -----------
	private void endUseSenzu()
	{
		// Resumes at far range after the senzu sequence. The timer is refilled to MaxTime unless
		// the quest is won by outlasting the clock, in which case the remaining time keeps
		// counting from where it was.
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		
		player.StartFar();
		enemy.StartFar();

		this.cameraPfsm.SendEvent("INIT_BATTLE");

		// 時間切れ勝利クエスト以外は時間を戻す
		if(!DbsCommonData.GetInstance().getQuestData().isTimeOverWin()){
			this.remainingtime = DbsCommonData.GetInstance().getQuestData().MaxTime;
		}

		this.aiflg = true;
		
		this.startTime();
		
		this.EventPfsm.SendEvent("BATTLE_WAIT");
		
		this.state = MANAGER_STATE.BATTLE;
		
	}

	/// <summary>
	/// A name matching neither player does nothing. If both names were equal, the player-one branch
	/// would win and the game would be lost.
	/// </summary>
	public void noStamina(string name)
	{
		if(this.nameOfPlayerOne.Equals(name)){
			this.loseGame("GAME_OVER");
		}else if(this.nameOfPlayerTwo.Equals(name)){
			this.downEnemy("ENEMY_DOWN");
		}
	}

	public void noTime()
	{
		DbsQuestData qdata = DbsCommonData.GetInstance().getQuestData();
		// Running out of time is a win or a loss depending on the quest.
		if(qdata.isTimeOverWin()){
			this.winGame("TIME_OVER_WIN");
		}else{
			this.loseGame("TIME_OVER_LOSE");
		}
	}
	
	// NPCからのカスタムイベント
	void Damage()
	{
	}

	// -----------
	// 必殺技終了後処理
	// -----------
	private void SpecialEnd(string distance)
	{
		// A downed player is checked before a downed enemy, so if both are down the player loses.
		// Otherwise fighting resumes; a distance other than far or near keeps positions but still
		// restarts auras, AI, the FSMs, the timer and the scene effect.
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		if(player.isDown()) {
			this.loseGame("PLAYER_SP_DOWN");
		}else if(enemy.isDown()) {
			this.downEnemy("ENEMY_SP_DOWN");
		}else{

			if(distance.Equals("far")) {
				player.StartFar();
				enemy.StartFar();
			}else if(distance.Equals("near")) {
				player.StartNear();
				enemy.StartNear();
			}

			player.onAura();
			enemy.onAura();

			this.aiflg = true;

			this.cameraPfsm.SendEvent("INIT_BATTLE");

			this.InputPfsm.SendEvent("NOMAL_SELECT");

			this.specialPlayerPfsm.SendEvent("BATTLE_WAIT");
			this.specialEnemyPfsm.SendEvent("BATTLE_WAIT");

			this.EventPfsm.SendEvent("BATTLE_WAIT");
			this.startTime();

			this.changeGround(true);

			this.state = MANAGER_STATE.BATTLE;
		}
	}

	/// <summary>
	/// flg true means normal battle view. FOG turns fog off in battle and on during a special,
	/// INVISIBLE hides ground and sky during a special, and NONE changes nothing.
	/// </summary>
	private void changeGround(bool flg)
	{
		if(this.specialeffecttype == SPECIALEFFECTTYPE.FOG) {
			RenderSettings.fog = !flg;
			
		}else if (this.specialeffecttype == SPECIALEFFECTTYPE.INVISIBLE) {

			this.ground.SetActiveRecursively(flg);
			this.sky.SetActiveRecursively(flg);
		}


	}

	private int specialno;

	// -----------
	// 必殺技発動時処理
	// -----------
	public void StartSpecial(string name, int no)
	{
		// Freezes the battle for a special: AI and the timer stop, kidanlist is cleared, and both
		// actors go to wait with effects and auras off. Only a p1 caster spends sdata.UsePower,
		// while the enemy is always set up with 0. Example: QteType 2 cast by p1 builds SP_2_p1
		// and sends it to specialPlayerPfsm.
		this.state = MANAGER_STATE.SPECIAL;

		this.specialno = no;

		DbsSpecialData sdata = DbsCommonData.GetInstance().getSpecialData(this.specialno);
		
		this.aiflg = false;

		this.cameraPfsm.SendEvent("SP_WAIT");

		this.InputPfsm.SendEvent("EVENT_EFFECT");

		this.kidanDestroy();

		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();

		player.setWaitMotion();
		player.destroyEffect();
		player.offAura();
		enemy.setWaitMotion();
		enemy.destroyEffect();
		enemy.offAura();

		if(name.Equals("p1")) {
			player.setupStartSpecial(sdata.UsePower);
		}else{
			player.setupStartSpecial(0);
		}
		enemy.setupStartSpecial(0);


		// 戦う相手によって表示が異なるイベント
		string evName = "SP_" + sdata.QteType + "_" + name;

		this.EventPfsm.SendEvent("SPECIAL_WAIT");

		if(name.Equals("p1"))
			this.specialPlayerPfsm.SendEvent(evName);
		else
			this.specialEnemyPfsm.SendEvent(evName);

		DbsSoundManager.GetInstance().StopSEAll();
		this.stopTime();
		
		this.changeGround(false);

		this.ui.StartEventEffect("OFFINDICAT");
		this.ui.setSpecialBar(sdata.SpecialName);
	}

	public void endSpAction(string name)
	{
	}
	
	// NPCからのカスタムイベント
	public void actEvent(string val)
	{
		// Forwards any event name unchanged to EventPfsm.
		EventPfsm.SendEvent(val);
	}

	public void kidanDestroy()
	{
		// Unity's Destroy takes effect at the end of the frame, so the children stay in place
		// while this loop walks them.
		foreach(Transform obj in this.kidanlist.transform){
			
			GameObject.Destroy(obj.gameObject);
		}
		
	}

	// QTE開始
	public void startQTE(GameObject ev, string[] eventname, float timeScale, float limittime = 1, bool qtelvflg = false)
	{
		// Each QTE starter sets state QTE, switches InputPfsm, stores ev's FSM for procQteResult,
		// and passes this GameObject to qtepanel. The gesture kinds use the shape given by the
		// enemy's QteShape, and only this one defaults limittime to 1.
		this.state = MANAGER_STATE.QTE;
		
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		DbsGestureData gesData = DbsCommonData.GetInstance().getGestureData(enemy.actordata.QteShape);

		this.InputPfsm.SendEvent("START_GES");
		this.eventtargetfsm = ev.GetComponent<PlayMakerFSM>();
		this.qtepanel.startQte(this.gameObject, timeScale, eventname, gesData.getGestureData(), limittime);
	}

	public void startSpecialQTE(GameObject ev, string[] eventname, float timeScale, float limittime, bool qtelvflg = false)
	{
		this.state = MANAGER_STATE.QTE;
		
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		DbsGestureData gesData = DbsCommonData.GetInstance().getGestureData(enemy.actordata.QteShape);
		
		this.InputPfsm.SendEvent("START_GES");
		this.eventtargetfsm = ev.GetComponent<PlayMakerFSM>();
		this.qtepanel.startSpecialQte(this.gameObject, timeScale, eventname, gesData.getGestureData(), limittime);
	}

	public void startSwipeQTE(GameObject ev, string[] eventname, float timeScale, float limittime, bool qtelvflg = false)
	{
		this.state = MANAGER_STATE.QTE;
		
		// Swipe QTEs need no gesture data and reuse the same input event as rash QTEs.
		this.InputPfsm.SendEvent("START_RASHQTE");
		this.eventtargetfsm = ev.GetComponent<PlayMakerFSM>();
		this.qtepanel.startSwipeQte(this.gameObject, timeScale, eventname, limittime);

	}

	public void startRashQTE(GameObject ev, string[] eventname, float timeScale, float limittime, bool qtelvflg = false)
	{
		this.state = MANAGER_STATE.QTE;

		this.InputPfsm.SendEvent("START_RASHQTE");
		this.eventtargetfsm = ev.GetComponent<PlayMakerFSM>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		// With qtelvflg the enemy's QteTime is subtracted: a limit of 3 with QteTime 0.5 gives
		// 2.5. No lower bound is applied, so a QteTime at or above the limit leaves zero or less.
		if(qtelvflg) {
			limittime -= enemy.actordata.QteTime;
		}
		this.qtepanel.startRashQte(this.gameObject, timeScale, eventname, limittime);

	}

	// QTE終了 ： 開始時に設定された「ev」に指定されたProcの「type」を実行する
	public void procQteResult(string type)
	{
		// Goes back to SPECIAL rather than BATTLE. eventtargetfsm must have been set by one of the
		// QTE starters, and type is sent to it as the event name.
		this.state = MANAGER_STATE.SPECIAL;

		this.InputPfsm.SendEvent("EVENT_EFFECT");
		this.eventtargetfsm.SendEvent(type);
	}

	private void downEnemy(string eventname)
	{
		// Pauses the fight when the enemy is beaten. Only the player is put into the wait-event
		// state, and the event name goes to EventPfsm.
		this.ui.offPanelEffect();
		
		this.state = MANAGER_STATE.EVENT;

		this.aiflg = false;
		this.timeflg = false;
		
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		player.setWaitMotion();
		player.destroyEffect();
		player.setWaitEventState();
		enemy.setWaitMotion();
		enemy.destroyEffect();

		this.EventPfsm.SendEvent(eventname);

		this.cameraPfsm.SendEvent("SP_WAIT");
		this.kidanDestroy();
	}

	private void endDownEnemy()
	{
		this.checkRemainingEnemy();
	}

	/// <summary>
	/// Moves to the next enemy index and asks the quest for its id, where a negative id means none
	/// remain. Example: popcount 1 becomes 2; if getEnemyNo(2) is -1 the quest is cleared,
	/// otherwise enemy 2 is loaded and ENEMY_ENTRY is sent.
	/// </summary>
	private void checkRemainingEnemy()
	{
		this.popcount ++;
		int tmpid = DbsCommonData.GetInstance().getQuestData().getEnemyNo(this.popcount);

		if(tmpid < 0) {
			ui.SetClear();
			this.winGame("GAME_CLEAR");
		}else{
			ui.SetQuestTitle(this.popcount);
			// Switches to the second BGM when the quest marks this enemy index as the last-BGM
			// one.
			if(DbsCommonData.GetInstance().getQuestData().isLastBGM(this.popcount)){
				DbsSoundManager.GetInstance().PlayBGM(DbsCommonData.GetInstance().getQuestData().Bgm2, DbsSoundStream.STOP_MODE.DEFAULT,0,0.5f);
			}
			DbsActorController component = enemyActor.GetComponent<DbsActorController>();
			component.loadEnemyFromPopCount(this.popcount);

			this.EventPfsm.SendEvent("ENEMY_ENTRY");
		}
	}

	// 敵が登場したら呼ばれるイベント
	private void endEntryEnemy()
	{
		// New enemies always start at near range with HP refilled from their data. The timer
		// resumes from its remaining value without a refill.
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();

		player.StartNear();
		enemy.StartNear();

		enemy.initTairyoku(enemy.actordata.Hp);

		this.aiflg = true;
		this.timeflg = true;
		
		this.cameraPfsm.SendEvent("INIT_BATTLE");

		this.EventPfsm.SendEvent("BATTLE_WAIT");
		this.state = MANAGER_STATE.BATTLE;
	}
	
	// -----------
	// ゲームクリア
	// -----------
	public void winGame(string name)
	{
		// winGame and loseGame do the same teardown: stop the timer and AI, clear kidanlist, reset
		// both actors, park the camera, and pass name to EventPfsm as the event.
		this.state = MANAGER_STATE.EVENT;

		this.stopTime();
		
		this.ui.offPanelEffect();
		
		this.kidanDestroy();
		this.aiflg = false;
		this.timeflg = false;
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		player.setBattleEndInit();
		player.destroyEffect();
		enemy.destroyEffect();
		player.setWaitMotion();
		enemy.setWaitMotion();

		this.cameraPfsm.SendEvent("SP_WAIT");

		this.EventPfsm.SendEvent(name);
	}

	// -----------
	// ゲームオーバー
	// -----------
	public void loseGame(string name)
	{
		// Callers here pass GAME_OVER, TIME_OVER_LOSE or PLAYER_SP_DOWN as name.
		this.state = MANAGER_STATE.EVENT;

		this.stopTime();
		
		this.ui.offPanelEffect();
		this.kidanDestroy();
		this.aiflg = false;
		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		DbsActorController enemy = enemyActor.GetComponent<DbsActorController>();
		player.setBattleEndInit();
		player.destroyEffect();
		enemy.destroyEffect();
		player.setWaitMotion();
		enemy.setWaitMotion();
		
		this.cameraPfsm.SendEvent("SP_WAIT");
		
		this.EventPfsm.SendEvent(name);
	}

	public void ReleaseGame()
	{
	}


	/// <summary>
	/// Stops AI and hands the result over to gameendmanager, as endGameOver does below for a loss.
	/// </summary>
	private void endGameClear()
	{
		this.aiflg = false;
		this.gameendmanager.WinGames();
	}
	
	private void endGameOver()
	{
		this.aiflg = false;
		this.gameendmanager.EndGames();		
	}


	public void ChangeInput(string parts)
	{
		// Any parts value other than nomal, sp or qte is ignored.
		if(parts.Equals("nomal")) {
			this.InputPfsm.SendEvent("NOMAL_SELECT");
		}else if(parts.Equals("sp")) {
			this.InputPfsm.SendEvent("SP_SELECT");
		}else if(parts.Equals("qte")) {
			this.InputPfsm.SendEvent("START_QTE");
		}
	}

	// リパルス時のUI処理
	public void startRepelAnim(string parts)
	{
		this.ui.startRepelAnim(parts);
	}

	public void StartEventEffect(string type)
	{
		this.ui.StartEventEffect(type);
	}

	public void checkSpecialGesture()
	{
		// Passes the gesture name currently reported by gesturesystem to the player, which decides
		// what it triggers.
		string gesture_name = this.gesturesystem.GetCurrentGesture();

		DbsActorController player = playerActor.GetComponent<DbsActorController>();
		player.checkSpecialGesture(gesture_name);
	}

	public void setEnemyActor(GameObject obj)
	{
		// height comes from the enemyActor field's controller, not from obj. It is written as the
		// offset (0,height,0) to ADJUST_POS on all three FSMs, alongside obj as EnemyActor.
		float height = this.enemyActor.GetComponent<DbsActorController>().actordata.Height;
		
		FsmGameObject fsmObj = EventPfsm.FsmVariables.GetFsmGameObject("EnemyActor");
		fsmObj.Value = obj;
		
		FsmVector3 fsmvec3 = EventPfsm.FsmVariables.GetFsmVector3("ADJUST_POS");
		fsmvec3.Value = new Vector3(0,height,0);

		fsmObj = specialPlayerPfsm.FsmVariables.GetFsmGameObject("EnemyActor");
		fsmObj.Value = obj;
		
		fsmvec3 = specialPlayerPfsm.FsmVariables.GetFsmVector3("ADJUST_POS");
		fsmvec3.Value = new Vector3(0,height,0);

		fsmObj = specialEnemyPfsm.FsmVariables.GetFsmGameObject("EnemyActor");
		fsmObj.Value = obj;
		
		fsmvec3 = specialEnemyPfsm.FsmVariables.GetFsmVector3("ADJUST_POS");
		fsmvec3.Value = new Vector3(0,height,0);

	}

	public void setPlayerActor(GameObject obj)
	{
		// Sets the PlayerActor variable on all three FSMs to the same object.
		FsmGameObject fsmObj = EventPfsm.FsmVariables.GetFsmGameObject("PlayerActor");
		fsmObj.Value = obj;

		fsmObj = specialEnemyPfsm.FsmVariables.GetFsmGameObject("PlayerActor");
		fsmObj.Value = obj;

		fsmObj = specialPlayerPfsm.FsmVariables.GetFsmGameObject("PlayerActor");
		fsmObj.Value = obj;
	}

	public void setEnemyHeight(float val)
	{
		// Only EventPfsm receives the enemy height here.
		FsmFloat fsmvalue = EventPfsm.FsmVariables.GetFsmFloat("EnemyHeight");
		fsmvalue.Value = val;
	}

	public void setEnemyFace(int no)
	{
		this.ui.SetEnemyCharFace(no);
	}

	public void setPlayerFace(int no)
	{
		this.ui.SetPlayerCharFace(no);
	}

	public void callSenzuShop()
	{
		// Passes this GameObject and the method name endShopSenzu to the store for its callback.
		DbsStoreMng.GetInstance().ShopSenzBuy(this.gameObject, "endShopSenzu");
	}

	public void endShopSenzu()
	{
		// Tells EventPfsm the shop has closed.
		this.EventPfsm.SendEvent("END_SHOP");
	}

	// 引数なし && ->戻り値 : bool -> バトルの状態がバトル中ならtrue
	public bool iSBattle()
	{
		return (this.state == MANAGER_STATE.BATTLE);
    }


	/// <summary>
	/// EventPfsm uses underscored names (Enemy_Object, Player_Object, Main_camera) while both
	/// special FSMs use EnemyObject, PlayerObject and MainCamera, so each string must match that
	/// FSM's own variable names exactly.
	/// </summary>
	private void setUpPfm()
	{
		// -- EventPfsm
		FsmGameObject fsmObj = EventPfsm.FsmVariables.GetFsmGameObject("BattleManager");
		fsmObj.Value = this.gameObject;
		
		fsmObj = EventPfsm.FsmVariables.GetFsmGameObject("Enemy_Object");
		fsmObj.Value = this.enemyActor;
		
		fsmObj = EventPfsm.FsmVariables.GetFsmGameObject("Player_Object");
		fsmObj.Value = this.playerActor;

		fsmObj = EventPfsm.FsmVariables.GetFsmGameObject("Main_camera");
		fsmObj.Value = this.cameraPfsm.gameObject;

		fsmObj = EventPfsm.FsmVariables.GetFsmGameObject("SenzuBuyWindow");
		fsmObj.Value = this.buysenzuwindow;
		
		fsmObj = EventPfsm.FsmVariables.GetFsmGameObject("SenzuUseWindow");
		fsmObj.Value = this.usesenzuwindow;
		
		// -- specialEnemyPfsm
		fsmObj = specialEnemyPfsm.FsmVariables.GetFsmGameObject("BattleManager");
		fsmObj.Value = this.gameObject;

		fsmObj = specialEnemyPfsm.FsmVariables.GetFsmGameObject("EnemyObject");
		fsmObj.Value = this.enemyActor;
		
		fsmObj = specialEnemyPfsm.FsmVariables.GetFsmGameObject("PlayerObject");
		fsmObj.Value = this.playerActor;
		
		fsmObj = specialEnemyPfsm.FsmVariables.GetFsmGameObject("MainCamera");
		fsmObj.Value = this.cameraPfsm.gameObject;

		// -- specialPlayerPfsm
		fsmObj = specialPlayerPfsm.FsmVariables.GetFsmGameObject("BattleManager");
		fsmObj.Value = this.gameObject;
		
		fsmObj = specialPlayerPfsm.FsmVariables.GetFsmGameObject("EnemyObject");
		fsmObj.Value = this.enemyActor;
		
		fsmObj = specialPlayerPfsm.FsmVariables.GetFsmGameObject("PlayerObject");
		fsmObj.Value = this.playerActor;
		
		fsmObj = specialPlayerPfsm.FsmVariables.GetFsmGameObject("MainCamera");
		fsmObj.Value = this.cameraPfsm.gameObject;
	}


	/// <summary>
	/// FSM that receives the QTE result. It is set by each QTE starter and read by procQteResult.
	/// </summary>
	private PlayMakerFSM eventtargetfsm;

	/// <summary>
	/// Only one slot exists, so starting a second fade before the first ends replaces the first
	/// fade's event.
	/// </summary>
	private string endfadeevent;

	public void StartSystemFadeIn(float time, string endevent)
	{
		this.endfadeevent = endevent;
		// setSystemFadeStart is given this GameObject and the name endSystemFade to call back when
		// the fade completes.
		DbsSceneMng.GetInstance().setSystemFadeStart(0,time,this.gameObject, "endSystemFade");
	}

	public void StartSystemFadeOut(float time, string endevent)
	{
		this.endfadeevent = endevent;
		DbsSceneMng.GetInstance().setSystemFadeStart(1,time, this.gameObject, "endSystemFade");
	}



	public void endSystemFade()
	{
		// Nothing is sent when the event name is null or empty.
		if(!(this.endfadeevent == null || this.endfadeevent == string.Empty)) {
			this.EventPfsm.SendEvent(this.endfadeevent);
		}

	}
	// ==========================
	// ==== バトルの大枠の状態 ====
	// ==========================
	public enum MANAGER_STATE
	{
		PROLOGUE, // プロローグ
		BATTLE, // 戦闘中
		QTE, // QTE中
		SPECIAL, // 必殺技中
		EVENT, // （ムービー他）イベント中
	}

	/// <summary>
	/// Read only by changeGround to decide what a special hides or fogs.
	/// </summary>
	public enum SPECIALEFFECTTYPE {
		NONE,
		FOG,
		INVISIBLE,
	}
}

/*
 * Drives the battle screen's UI. It switches between the normal and special windows, counts down
 * the round clock and spawns damage, combo and event-effect objects. It also writes the quest goal
 * text. Other scripts reach it through the static instance set in Awake, and setUp reads quest and
 * enemy data from the shared DbsCommonData. Update polls playeractor every frame to refresh the
 * two special gesture icons while the special window is shown. It also ticks three separate
 * countdowns: the special name bar, the energy-empty window and the special gesture slider.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsBattleUi : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to wake; later instances leave it as is.
	/// </summary>
	private static	DbsBattleUi	instance;
	public	GameObject		Anchor;					// response an Anchor object
	public  GameObject		tutorialAnchor;
	public  GameObject		BattleUiPanel;			// the object of main battle panel.

	public	GameObject		NomalWindow;			// normal window
	public	GameObject		SpecialWindow;			// special window
	public	GameObject		SpecialButton;			// special button
	public	GameObject		DamageWindow;			// damage window
	public	GameObject		GuardWindow;			// guard window
	public	GameObject		emptywindow;			// emergence window;

	/// <summary>
	/// Seconds left to show emptywindow. The ENERGYEMPTY event sets it to 1, and Update hides the
	/// window once it reaches zero or below.
	/// </summary>
	float emptyshowtime;

	public	GameObject		P1DamageDisplayWindow;	// P1 damage display Window.
	public	GameObject		P2DamageDisplayWindow;	// P2 damage display Window.
	public	GameObject		originaldamageobj;		// original damage object.
	public	GameObject		CombDisplay;
	public	GameObject		combObj;
	public	GameObject		CombDisplayP2;
	public	GameObject		combObjP2;
	public	UILabel			timelabel;

	public	GameObject		RepelObject;
	public	GameObject		RefelectRightmst;
	public	GameObject		RefelectLeftmst;

	public	GameObject		EffectReadyObject;
	public	GameObject		EffectFightObject;
	public	GameObject		EffectWinObject;
	public	GameObject		EffectLoseObject;
	public	GameObject		EffectTimeUpObject;
	public	GameObject		EffectSuccessObject;
	public	GameObject		EffectFailObject;
	public	GameObject		EffectComboIndicat;
	public	GameObject		EffectEscapeIndicat;
	public	GameObject		EffectJustEscapeIndicat;
	public	GameObject		EffectHookRight;
	public	GameObject		EffectHookLeft;
	public	GameObject		EffectLine;
	public	GameObject		EffectGood;
	public	GameObject		EffectMiss;
	public	GameObject		EffectNice;

	public	UISprite		enemyface;
	public	UISprite		playerface;

	public	DbsGestureObject sp1gesture;
	public	DbsGestureObject sp2gesture;

	public	UISlider		sptimer;

	/// <summary>
	/// Remaining round time in seconds, shown floored in timelabel. setUp overwrites it from quest
	/// data, and setViewTime also sets it.
	/// </summary>
	float MaxTime = 2.999f;
	/// <summary>
	/// specialtimer_now counts down from specialtimer_max in Update while sptimer is visible, and
	/// the slider shows their ratio.
	/// </summary>
	public	float specialtimer_max =5.0f;
	public	float specialtimer_now =5.0f;

	public	DbsActorController playeractor;

	void Start (){

	}
	void Awake(){
		if(null==instance){
			instance	= this;
		}
	}
	//  Singleton
	//
	public	static	DbsBattleUi GetInstance(){
		return instance;
	}
	/// <summary>
	/// setSpecialButton runs after NomalWindow is activated because it applies the button state
	/// only while that window is active.
	/// </summary>
	public	void setBattleWindow(bool spflg){
		NomalWindow.SetActiveRecursively(true);
		SpecialWindow.SetActiveRecursively(false);
		setSpecialButton(spflg);
		sptimer.gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Fills both gesture icons right away, before Update starts refreshing them each frame.
	/// </summary>
	public	void setSpecialWindow(){
		NomalWindow.SetActiveRecursively(false);
		SpecialWindow.SetActiveRecursively(true);
		InitSpecialWindow();
		sptimer.gameObject.SetActiveRecursively(false);
	}
	public	void startSpecial(){
		NomalWindow.SetActiveRecursively(false);
		SpecialWindow.SetActiveRecursively(false);
		SpecialButton.SetActiveRecursively(false);
	}
	public	void setSpecialButton(bool flg){
		// Calls made while the normal window is hidden are dropped, leaving the button as it was.
		if(NomalWindow.active){
			SpecialButton.SetActiveRecursively(flg);
		}
	}

	/// <summary>
	/// Does nothing unless the player actor reports isBattle. Otherwise it hides the special
	/// button, refills the timer and shows a full slider, which Update then drains.
	/// </summary>
	private	void StartGesture(){
		if(playeractor.isBattle()){
			SpecialButton.SetActiveRecursively(false);
			specialtimer_now	= specialtimer_max;
			sptimer.gameObject.SetActiveRecursively(true);
			sptimer.sliderValue	= 1.0f;
		}
	}

	//  Settings
	public	void setUp(){
		// Resets the panels and countdowns for a new battle. DragonRadar, found by child name,
		// starts hidden until TimeControl or setViewTime reveals it.
		DbsCommonData data	= DbsCommonData.GetInstance();
		NomalWindow.SetActiveRecursively(true);
		SpecialWindow.SetActiveRecursively(false);
		emptywindow.SetActiveRecursively(false);
		specialbarobject.SetActiveRecursively(false);
		emptyshowtime=0;

		MaxTime = data.getQuestData().MaxTime;
		// With a nonzero DragonBallNo the radar is due five seconds into the round; for example, a
		// MaxTime of 60 gives a threshold of 55.
		if(data.DragonBallNo!=0){
			DrawDragonRaderTime	= MaxTime -5;
		}

		SetEnemyCharFace(data.EnemyData[0].FileNo);
		GameObject	o	=	BattleUiPanel.transform.FindChild("DragonRadar").gameObject;
		o.active	=false;
		// The quest text starts from the quest's full QuestCount.
		SetLastEnemy(data.getQuestData().QuestCount);
	}

	/// <summary>
	/// Subtracts the frame time from MaxTime and clamps at zero, so the label never goes negative.
	/// For example, 0.01 left with a 0.016 frame becomes 0 rather than -0.006.
	/// </summary>
	private	void TimeControl(){
		if(MaxTime<=0){
			MaxTime	= 0;
		}else{
			MaxTime = MaxTime > Time.deltaTime ? MaxTime - Time.deltaTime : 0;
		}
		timelabel.text =""+Mathf.FloorToInt(MaxTime);
		DbsCommonData data	= DbsCommonData.GetInstance();
		// Reveals the radar the first time the clock drops below DrawDragonRaderTime; the active
		// check skips the reassignment on later frames.
		if(data.DragonBallNo!=0){
			GameObject	o	=	BattleUiPanel.transform.FindChild("DragonRadar").gameObject;
			if(!o.active && MaxTime<DrawDragonRaderTime){
				o.active = true;
			}
		}
	}
	/// <summary>
	/// Sets the clock directly instead of counting it down, clamping negatives to zero, and runs
	/// the same radar check as TimeControl.
	/// </summary>
	public	void setViewTime(float time){
		if(time<=0){
			time=0;
		}
		MaxTime	= time;
		timelabel.text =""+Mathf.FloorToInt(time);
		DbsCommonData data	= DbsCommonData.GetInstance();
		if(data.DragonBallNo!=0){
			GameObject	o	=	BattleUiPanel.transform.FindChild("DragonRadar").gameObject;
			if(!o.active && MaxTime<DrawDragonRaderTime){
				o.active = true;
			}
		}
	}

	//  Settings for Panel
	public void SetPanel(int No ,bool Flag){
		// No selects one of three child panels found by name under BattleUiPanel; any value other
		// than 0, 1 or 2 changes nothing.
		switch(No){
		case 0:
			GameObject ob0 = BattleUiPanel.transform.FindChild("BattlePanel_hangeki").gameObject;
			ob0.active = Flag;
		break;

		case 1:
			GameObject ob01 = BattleUiPanel.transform.FindChild("BattlePanel_move").gameObject;
			ob01.active = Flag;
		break;

		case 2:
			GameObject ob02 = BattleUiPanel.transform.FindChild("BattlePanel_SP").gameObject;
			ob02.active = Flag;
		break;
		}
	}

	//  Damage Sprite.
	public void SetDisplayDamage(float damage , string name)
	{
		// Each call spawns a new label. A name other than p1 or p2 leaves it unparented, so the
		// position and scale below then apply in world space.
		GameObject obj = Instantiate(originaldamageobj) as GameObject;

		if(name.Equals("p1")){
			obj.transform.parent = P1DamageDisplayWindow.transform;
		} else if (name.Equals("p2")){
			obj.transform.parent = P2DamageDisplayWindow.transform;
		}
		obj.transform.localPosition = new Vector3(0, 0, 0);
		obj.transform.localScale = new Vector3(30, 30, 1);

		UILabel label = obj.GetComponent<UILabel>();
		// The damage is floored, so 12.9 shows as 12.
		label.text = ""+Mathf.FloorToInt(damage);
	}

	/// <summary>
	/// Only p1 or p2 spawn anything, each under its own display. The count label may sit on a child
	/// of the prefab, hence GetComponentInChildren.
	/// </summary>
	public	void	setDisplayComb(int count ,string name){
		if(name.Equals("p1")){
			GameObject obj = Instantiate(combObj) as GameObject;
			obj.transform.parent = CombDisplay.transform;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.transform.localScale = new Vector3(1, 1, 1);

			UILabel label = obj.GetComponentInChildren<UILabel>();
			label.text = ""+count;
		} else if (name.Equals("p2")){
			GameObject obj = Instantiate(combObjP2) as GameObject;
			obj.transform.parent = CombDisplayP2.transform;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.transform.localScale = new Vector3(1, 1, 1);

			UILabel label = obj.GetComponentInChildren<UILabel>();
			label.text = ""+count;
		}
	}

	//  Start amination.
	public	void	startRepelAnim(string parts){
		// Spawns the left or right repel prefab under RepelObject; any other string does nothing.
		GameObject	o;
		if(parts.Equals("left")){
			o = Instantiate(RefelectLeftmst) as GameObject;
			o.transform.parent =RepelObject.transform;
			o.transform.localPosition = new Vector3(0, 0, 0);
			o.transform.localScale = new Vector3(1,1,1);
		}
		else if(parts.Equals("right")){
			o = Instantiate(RefelectRightmst) as GameObject;
			o.transform.parent =RepelObject.transform;
			o.transform.localPosition = new Vector3(0, 0, 0);
			o.transform.localScale = new Vector3(1,1,1);
		}
	}
	/// <summary>
	/// Maps an event key to an action. Keys that spawn a prefab set o, which the tail parents under
	/// Anchor. DAMAGE, the GUARD keys, ENERGYEMPTY and the OFF keys only toggle windows or destroy
	/// objects, leaving o null. Unknown keys do nothing.
	/// </summary>
	public	void	StartEventEffect(string type){
		GameObject o	= null;
		if(type.Equals("READY")){
			o = Instantiate(EffectReadyObject) as GameObject;
		} else if(type.Equals("FIGHT")){
			o = Instantiate(EffectFightObject) as GameObject;
		} else if(type.Equals("CLEAR")){
			o = Instantiate(EffectWinObject) as GameObject;
		} else if(type.Equals("LOSE")){
			o = Instantiate(EffectLoseObject) as GameObject;
		} else if(type.Equals("SUCCESS")){
			o = Instantiate(EffectSuccessObject) as GameObject;
		} else if(type.Equals("FAIL")){
			o = Instantiate(EffectFailObject) as GameObject;
		}
		else if(type.Equals("DAMAGE")){
			DamageEffect();
		}
		else if(type.Equals("GUARD")){
			GuardEffect();
		}
		else if(type.Equals("GUARDEND")){
			GuardEndEffect();
		}
		else if(type.Equals("GUARDCRASH")){
			GuardCrashEffect();
		}else if(type.Equals("TIMEUP")){
			o = Instantiate(EffectTimeUpObject) as GameObject;
		}
		else if(type.Equals("ENERGYEMPTY")){
			emptywindow.SetActiveRecursively(true);
			// A value of 1 keeps the window up for about one second of scaled time before Update
			// hides it.
			emptyshowtime =1;
			DbsSoundManager.GetInstance().PlaySystemSE(16, 1.0f, false,1.0f);
		}
		else if(type.Equals("COMBOINDICAT")){
			// Only one indicator is kept: the previous one is destroyed before the new one is
			// stored, and checkIndicatobject reads its name later.
			if(indicatobject!=null){
				Destroy(indicatobject);
			}
			indicatobject = Instantiate(EffectComboIndicat) as GameObject;
			o	= indicatobject;
		} else if(type.Equals("ESCAPEINDICAT")){
			if(indicatobject!=null){
				Destroy(indicatobject);
			}
			indicatobject = Instantiate(EffectEscapeIndicat) as GameObject;
			o	= indicatobject;
		} else if(type.Equals("JUSTESCAPEINDICAT")){
			if(indicatobject!=null){
				Destroy(indicatobject);
			}
			indicatobject = Instantiate(EffectJustEscapeIndicat) as GameObject;
			o	= indicatobject;
		} else if(type.Equals("OFFINDICAT")){
			if(indicatobject!=null){
				Destroy(indicatobject);
			}
		} else if(type.Equals("HOOKRIGHT")){
			o = Instantiate(EffectHookRight) as GameObject;
			// Hook effects remove themselves after one second, so no field tracks them.
			Destroy(o,1);
		} else if(type.Equals("HOOKLEFT")){
			o = Instantiate(EffectHookLeft) as GameObject;
			Destroy(o,1);
		} else if(type.Equals("EFFECTLINE")){
			if(lineeffectobject!=null){
				Destroy(lineeffectobject);
			}
			lineeffectobject = Instantiate(EffectLine) as GameObject;
			o	= lineeffectobject;
		} else if(type.Equals("OFFEFFECTLINE")){
			if(lineeffectobject!=null){
				Destroy(lineeffectobject);
			}
		} else if(type.Equals("NICE")){
			o = Instantiate(EffectNice) as GameObject;
		} else if(type.Equals("GOOD")){
			o = Instantiate(EffectGood) as GameObject;
		} else if(type.Equals("MISS")){
			o = Instantiate(EffectMiss) as GameObject;
		}
		// Reparenting keeps the world scale, so localScale is reset to 1 afterwards.
		if(o!=null){
			o.transform.parent = Anchor.gameObject.transform;
			o.transform.localScale = new Vector3(1,1,1);
		}
	}

	/// <summary>
	/// Hold the single live indicator and line effect so that later events and offPanelEffect can
	/// destroy them.
	/// </summary>
	GameObject	indicatobject;
	GameObject	lineeffectobject;
	public	void	offPanelEffect(){
		if(indicatobject!=null){
			Destroy(indicatobject);
		}
		if(lineeffectobject!=null){
			Destroy(lineeffectobject);
		}
	}
	/// <summary>
	/// Identifies the live indicator by name, using Unity's naming of an instantiated copy as the
	/// prefab name plus (Clone). For example, type 0 matches only when the escape indicator was the
	/// last one spawned.
	/// </summary>
	public	bool	checkIndicatobject(int type){//0=escape , 1= just escape , 2= combo
		if(indicatobject==null){
			return false;
		}
		if(type==0 && indicatobject.name.Equals(this.EffectEscapeIndicat.name + "(Clone)")){
			return true;
		} else if(type==1 && indicatobject.name.Equals(this.EffectJustEscapeIndicat.name + "(Clone)")){
			return true;
		} else if(type==2 && indicatobject.name.Equals(this.EffectComboIndicat.name + "(Clone)")){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Plays the damage window's default animation clip.
	/// </summary>
	public void DamageEffect(){
		DamageWindow.SetActiveRecursively(true);
		DamageWindow.animation.Play();
	}
	public void GuardEffect(){
		GuardWindow.SetActiveRecursively(true);
		GuardWindow.animation.Play("Guard_anm");
	}
	/// <summary>
	/// Stops every clip on the guard window before hiding it.
	/// </summary>
	public void GuardEndEffect(){
		GuardWindow.animation.Stop();
		GuardWindow.SetActiveRecursively(false);
	}
	/// <summary>
	/// Swaps Guard_anm for Guard_anm2, and PlayMode.StopAll halts any other clip still running on
	/// the window.
	/// </summary>
	public void GuardCrashEffect(){
		GuardWindow.SetActiveRecursively(true);
		GuardWindow.animation.Stop("Guard_anm");
		GuardWindow.animation.Play("Guard_anm2",PlayMode.StopAll);
	}

	/// <summary>
	/// Builds the sprite name from the character file number, with _r for the enemy and _l for the
	/// player; for example, No 3 gives BattleMain_kyara3_r.
	/// </summary>
	public	void	SetEnemyCharFace(int No){
		enemyface.spriteName="BattleMain_kyara"+No+"_r";
	}
	public	void	SetPlayerCharFace(int No){
		playerface.spriteName="BattleMain_kyara"+No+"_l";
	}



	/// <summary>
	/// Each block below checks its own object's active state, so the four refreshes run
	/// independently in the same frame.
	/// </summary>
	private void Update() {
	//	Special Window
	if(SpecialWindow.active){
		int	index	= playeractor.getSpecial(0);
		// An index of 255 hides that slot's icon; any other index loads its special data.
		if(index!=255){
			DbsSpecialData sskillData = DbsCommonData.GetInstance().getSpecialData(index);
			// The icon looks usable only when both the distance check and isUseSpecial pass. The
			// non-short-circuit & evaluates both calls every frame.
			sp1gesture.setData(index,sskillData.GesTure, sskillData.checkDistance(playeractor.getDistance()) & playeractor.isUseSpecial(0));
		}else{
			sp1gesture.setActive(false);
		}
		index	= playeractor.getSpecial(1);
		if(index!=255){
			DbsSpecialData wskillData = DbsCommonData.GetInstance().getSpecialData(index);
			sp2gesture.setData(index,wskillData.GesTure, wskillData.checkDistance(playeractor.getDistance())  & playeractor.isUseSpecial(1));
		}else{
			sp2gesture.setActive(false);
		}
	}


	//  special bar
	if(specialbarobject.active){
		specialbarshowtime -= Time.deltaTime;
		if(specialbarshowtime<=0){
			specialbarobject.SetActiveRecursively(false);
		}

	}
	if(0<emptyshowtime){
		emptyshowtime -= Time.deltaTime;
		if(emptyshowtime<=0){
			emptywindow.SetActiveRecursively(false);
		}
	}


	//  special gesture timer.
	if(sptimer.gameObject.active){
		specialtimer_now	-= Time.deltaTime;
		if(specialtimer_now<=0){
			sptimer.sliderValue	= specialtimer_now/specialtimer_max;
			playeractor.checkSpecialGesture("none");
		}else{
			sptimer.sliderValue	= specialtimer_now/specialtimer_max;
		}
	}
}
	/// <summary>
	/// Writes the quest goal into the Label child. Stage 0 quests 0 to 12 show their QuestName
	/// entry. Other quests build text from UIHelp pieces by QuestContents, then copy it to
	/// QuestCondition. For example, content 0 with a count of 3 gives UIHelp[41] + 3 + UIHelp[42].
	/// Other QuestContents values keep the old text but still copy it.
	/// </summary>
	public	void	SetLastEnemy(int LastEnemyCount){
		DbsCommonData data	= DbsCommonData.GetInstance();
		GameObject o		= BattleUiPanel.transform.FindChild("Label").gameObject;
		UILabel	qlabel		= o.GetComponent<UILabel>();
		// TutorialQuest
		if(data.StageNo==0 && data.QuestNo<13){
			qlabel.text =data.QuestName[data.QuestNo];
		}else{
			switch(data.getQuestData().QuestContents){
			case 0:
				qlabel.text =data.UIHelp[41]+LastEnemyCount+data.UIHelp[42];
				break;
			case 1:
				qlabel.text =""+ data.EnemyName[(int)data.getQuestData().QuestEnemy]+data.UIHelp[43];
				break;
			case 2:
				qlabel.text =""+data.getQuestData().MaxTime+data.UIHelp[44];
				break;
			}
			data.QuestCondition	= qlabel.text;
		}
	}
	/// <summary>
	/// Blanks the quest label; QuestCondition keeps its last value.
	/// </summary>
	public	void	SetClear(){
		GameObject o	= BattleUiPanel.transform.FindChild("Label").gameObject;
		UILabel	qlabel	= o.GetComponent<UILabel>();
		qlabel.text ="";
	}
	/// <summary>
	/// Shows the count remaining after i; for example, QuestCount 5 and i 2 gives 3.
	/// </summary>
	public	void	SetQuestTitle(int i) {
		DbsCommonData data	= DbsCommonData.GetInstance();
		SetLastEnemy(data.getQuestData().QuestCount-i);
	}

	/**
	 * Special name display.
	 */
	float	specialbarshowtime;
	/// <summary>
	/// specialbartime is how long setSpecialBar keeps the name bar visible; specialbarshowtime
	/// holds the countdown that Update drains.
	/// </summary>
	public	float specialbartime =1.0f;
	public	void	setSpecialBar(string name){
		specialbarshowtime = specialbartime;
		specialbarlabel.text = name;
		specialbarobject.SetActiveRecursively(true);
	}
	public	GameObject		specialbarobject;
	public	UILabel			specialbarlabel;

	//  Settings for Special Window
	public	void	InitSpecialWindow(){
		int	index	= playeractor.getSpecial(0);
		if(index!=255){
			DbsSpecialData sskillData 	= DbsCommonData.GetInstance().getSpecialData(index);
			sp1gesture.setData(index,sskillData.GesTure, sskillData.checkDistance(playeractor.getDistance()));
		}else{
			sp1gesture.setActive(false);
		}
		index	= playeractor.getSpecial(1);
		if(index!=255){
			DbsSpecialData wskillData 	= DbsCommonData.GetInstance().getSpecialData(index);
			sp2gesture.setData(index,wskillData.GesTure, wskillData.checkDistance(playeractor.getDistance()));
		}else{
			sp2gesture.setActive(false);
		}
	}



	/// <summary>
	/// Clock value below which DragonRadar appears; setUp sets it only when DragonBallNo is
	/// nonzero.
	/// </summary>
	float DrawDragonRaderTime;
}

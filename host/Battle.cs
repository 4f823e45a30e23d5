// The battle level (index 1, "gamescene"): the objects its scene holds and the inspector fields the
// code dereferences, as a table, and the smallest FSM graphs that the code's events and callbacks name.
using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

public static class Battle
{
	// Layers the battle's raycasts use: UI buttons, the near tap zones, the charge plane, the far zones.
	const int UiLayer = 9, NearLayer = 10, PlaneLayer = 11, FarLayer = 14;

	public static void Build()
	{
		GameObject field = Runtime.SceneObject("Field");
		GameObject rig = Runtime.SceneObject("CameraRig");
		GameObject view = Child(rig, "Main Camera");
		view.tag = "MainCamera";
		view.AddComponent<Camera>().cullingMask = ~(1 << UiLayer);
		Box(field, "ChargePlane", PlaneLayer, new Vector3(0, 0, 3), new Vector3(40, 30, 0.1f));

		GameObject uiRoot = Runtime.SceneObject("BattleUi");
		GameObject uiCamera = Child(uiRoot, "Camera");
		uiRoot.transform.position = new Vector3(0, 100, 0);
		Camera camera2d = uiCamera.AddComponent<Camera>();
		camera2d.orthographic = true;
		camera2d.cullingMask = 1 << UiLayer;
		DbsBattleUi ui = BuildUi(Child(uiCamera, "Anchor"));

		GameObject managerObject = Runtime.SceneObject("BattleManager");
		DbsBattleManager manager = managerObject.AddComponent<DbsBattleManager>();
		managerObject.AddComponent<FingerDownDetector>();
		managerObject.AddComponent<FingerUpDetector>();
		manager.gameendmanager = managerObject.AddComponent<DbsGameEnd>();
		manager.gesturesystem = managerObject.AddComponent<GestureSystem>();
		manager.nameOfPlayerOne = "p1";
		manager.nameOfPlayerTwo = "p2";
		manager.camera2d = camera2d;
		manager.ui = ui;
		manager.ground = Child(field, "Ground");
		manager.sky = Child(field, "Sky");
		manager.kidanlist = Child(field, "KidanList");
		manager.chargepos = Child(field, "ChargePos");
		manager.hookhitposition = Child(field, "HookHitPosition");
		manager.gesturepos = Child(uiCamera, "Anchor/GesturePos");
		manager.punchLObject = Runtime.Prefab("PunchL");
		manager.punchRObject = Runtime.Prefab("PunchR");
		manager.hitObject = Runtime.Prefab("Hit");
		manager.guardObject = Runtime.Prefab("Guard");
		manager.gesturelineobject = Runtime.Prefab("GestureLine");
		manager.nearmissObject = Box(field, "NearMiss", NearLayer, new Vector3(0, 0, 5), new Vector3(12, 8, 0.2f));
		manager.farmissObject = Box(field, "FarMiss", FarLayer, new Vector3(0, 0, 40), new Vector3(80, 50, 0.2f));
		manager.farmissObject.AddComponent<DbsMissFarObject>();
		manager.controlcollider = Box(uiCamera, "ControlCollider", 0, Vector3.zero, Vector3.one).GetComponent<BoxCollider>();

		DbsActorController player = Actor(manager, field, "p1", new Vector3(0, -1, 1.5f), new Vector3(0, -1, 1.5f));
		DbsActorController enemy = Actor(manager, field, "p2", new Vector3(0, -0.5f, 4.5f), new Vector3(0, -0.5f, 30));
		player.targetActorCont = enemy;
		enemy.targetActorCont = player;
		manager.playerActor = player.gameObject;
		manager.enemyActor = enemy.gameObject;
		manager.playerfarcollider = Box(player.actorbase, "FarCollider", 0, new Vector3(0, 0, 2), new Vector3(3, 3, 0.2f)).GetComponent<BoxCollider>();
		// The tap zones move with the enemy: near, its head and body lie within the near rays' 6
		// units; far, its far zone lies beyond them.
		GameObject enemyBase = enemy.actorbase;
		manager.headObject = Box(enemyBase, "Head", NearLayer, new Vector3(0, 1.7f, -0.5f), new Vector3(1.2f, 1, 0.5f));
		manager.bodyObject = Box(enemyBase, "Body", NearLayer, new Vector3(0, 0.5f, -0.5f), new Vector3(1.6f, 1.4f, 0.5f));
		manager.farObject = Box(enemyBase, "Far", FarLayer, new Vector3(0, 1, 0), new Vector3(6, 6, 1));

		player.npcflg = false;
		enemy.npcflg = true;
		player.viewcamera = view;
		player.groundobject = manager.ground;
		player.kislider = Slider(ui, "BattleUiPanel/PlayerKi");
		player.tairyokuslider = Slider(ui, "BattleUiPanel/PlayerHp");
		enemy.tairyokuslider = Slider(ui, "BattleUiPanel/EnemyHp");
		player.chargePos = Child(player.actorbase, "ChargePos").transform;
		player.chargeS_effect = Runtime.Prefab("ChargeS");
		player.chargeM_effect = Runtime.Prefab("ChargeM");
		player.chargeL_effect = Runtime.Prefab("ChargeL");
		player.kidame_effect = Runtime.Prefab("Kidame");
		player.kidamemax_effect = Runtime.Prefab("KidameMax");
		ui.playeractor = player;
		DbsActorAI ai = enemy.gameObject.AddComponent<DbsActorAI>();
		ai.actorcontroller = enemy;
		enemy.ai = ai;

		manager.EventPfsm = EventGraph(Child(managerObject, "EventPfsm"));
		manager.InputPfsm = Idle(Child(managerObject, "InputPfsm"));
		manager.specialPlayerPfsm = Idle(Child(managerObject, "SpecialPlayerPfsm"));
		manager.specialEnemyPfsm = Idle(Child(managerObject, "SpecialEnemyPfsm"));
		manager.cameraPfsm = Idle(view);
		manager.qtepanel = BuildQte(Child(uiCamera, "Anchor/Qte"), manager.gesturesystem, player);
	}

	static DbsActorController Actor(DbsBattleManager manager, GameObject field, string name, Vector3 near, Vector3 far)
	{
		GameObject go = Runtime.SceneObject(name);
		go.tag = name;
		DbsActorController actor = go.AddComponent<DbsActorController>();
		actor.actorbase = Child(go, "ActorBase");
		actor.mytargetObject = Child(actor.actorbase, "Target");
		actor.nearPos = Place(Child(field, name + "Near"), near).transform;
		actor.farPos = Place(Child(field, name + "Far"), far).transform;
		actor.actorbase.transform.position = near;
		actor.ui = manager.ui;
		actor.guard_effect = Runtime.Prefab("GuardEffect");
		actor.guardnear_effect = Runtime.Prefab("GuardNearEffect");
		actor.guard_pos = Child(actor.actorbase, "GuardPos");
		actor.kidame_pos = Child(actor.actorbase, "KidamePos");
		actor.combpitch = new[] { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.2f, 1.3f };
		GameObject hit = Box(actor.actorbase, "Collider", 0, new Vector3(0, 1, 0), new Vector3(1.5f, 2.5f, 1.5f));
		hit.GetComponent<BoxCollider>().isTrigger = true;
		hit.AddComponent<ActorRigidbody>();
		DbsActorCollider collider = hit.AddComponent<DbsActorCollider>();
		collider.battlemanager = manager;
		collider.actorcontroller = actor;
		collider.kidanhiteffect = Runtime.Prefab("KidanHit");
		collider.kidanrepel = Runtime.Prefab("KidanRepel");
		collider.repelhandright = Runtime.Prefab("RepelHandRight");
		collider.repelhandleft = Runtime.Prefab("RepelHandLeft");
		actor.ActPfsm = go.AddComponent<PlayMakerFSM>();
		// Each actor waits in Game_Init until its start event, as startBattle needs.
		actor.ActPfsm.AddState("Game_Init").AddState("Stand_Wait").AddState("SP_Wait")
			.Global("INIT_ACTOR", "Stand_Wait").Global("SP_WAIT", "SP_Wait");
		return actor;
	}

	static DbsBattleUi BuildUi(GameObject anchor)
	{
		DbsBattleUi ui = anchor.AddComponent<DbsBattleUi>();
		ui.Anchor = anchor;
		ui.tutorialAnchor = Child(anchor, "Tutorial");
		ui.BattleUiPanel = Child(anchor, "BattleUiPanel");
		Child(ui.BattleUiPanel, "Label").AddComponent<UILabel>();
		ui.timelabel = Child(ui.BattleUiPanel, "Time").AddComponent<UILabel>();
		ui.playerface = Child(ui.BattleUiPanel, "PlayerFace").AddComponent<UISprite>();
		ui.enemyface = Child(ui.BattleUiPanel, "EnemyFace").AddComponent<UISprite>();
		ui.NomalWindow = Child(anchor, "NomalWindow");
		ui.SpecialButton = Child(ui.NomalWindow, "SpecialButton");
		ui.SpecialWindow = Child(anchor, "SpecialWindow");
		ui.sp1gesture = Gesture(Child(ui.SpecialWindow, "Sp1Gesture"));
		ui.sp2gesture = Gesture(Child(ui.SpecialWindow, "Sp2Gesture"));
		ui.sptimer = Child(ui.SpecialWindow, "SpTimer").AddComponent<UISlider>();
		ui.DamageWindow = Hide(Child(anchor, "DamageWindow"));
		ui.DamageWindow.AddComponent<Animation>();
		ui.GuardWindow = Hide(Child(anchor, "GuardWindow"));
		ui.GuardWindow.AddComponent<Animation>();
		ui.emptywindow = Child(anchor, "EnergyEmpty");
		ui.P1DamageDisplayWindow = Child(anchor, "P1Damage");
		ui.P2DamageDisplayWindow = Child(anchor, "P2Damage");
		ui.originaldamageobj = Runtime.Prefab("Damage");
		ui.originaldamageobj.AddComponent<UILabel>();
		ui.CombDisplay = Child(anchor, "Comb");
		ui.CombDisplayP2 = Child(anchor, "CombP2");
		ui.combObj = Runtime.Prefab("CombNo");
		ui.combObjP2 = Runtime.Prefab("CombNoP2");
		Child(ui.combObj, "Label").AddComponent<UILabel>();
		Child(ui.combObjP2, "Label").AddComponent<UILabel>();
		ui.RepelObject = Child(anchor, "Repel");
		ui.RefelectRightmst = Runtime.Prefab("RepelRight");
		ui.RefelectLeftmst = Runtime.Prefab("RepelLeft");
		ui.specialbarobject = Child(anchor, "SpecialBar");
		ui.specialbarlabel = Child(ui.specialbarobject, "Label").AddComponent<UILabel>();
		ui.EffectReadyObject = Effect("Ready");
		ui.EffectFightObject = Effect("Fight");
		ui.EffectWinObject = Effect("Win");
		ui.EffectLoseObject = Effect("Lose");
		ui.EffectTimeUpObject = Effect("TimeUp");
		ui.EffectSuccessObject = Effect("Success");
		ui.EffectFailObject = Effect("Fail");
		ui.EffectHookRight = Effect("HookRight");
		ui.EffectHookLeft = Effect("HookLeft");
		ui.EffectGood = Effect("Good");
		ui.EffectMiss = Effect("Miss");
		ui.EffectNice = Effect("Nice");
		ui.EffectComboIndicat = Runtime.Prefab("ComboIndicator");
		ui.EffectEscapeIndicat = Runtime.Prefab("EscapeIndicator");
		ui.EffectJustEscapeIndicat = Runtime.Prefab("JustEscapeIndicator");
		ui.EffectLine = Runtime.Prefab("Line");
		return ui;
	}

	static DbsQteManager BuildQte(GameObject panel, GestureSystem gestures, DbsActorController player)
	{
		DbsQteManager qte = panel.AddComponent<DbsQteManager>();
		qte.gesturesystem = gestures;
		qte.player = player;
		qte.mainpanel = Hide(Child(panel, "Gesture"));
		qte.specialpanel = Hide(Child(panel, "Special"));
		qte.rashpanel = Hide(Child(panel, "Rash"));
		qte.swipepanel = Hide(Child(panel, "Swipe"));
		qte.qteicon = Gesture(Child(qte.mainpanel, "Icon"));
		qte.qteokicon = Gesture(Child(qte.specialpanel, "OkIcon"));
		qte.qtesp1icon = Gesture(Child(qte.specialpanel, "Sp1Icon"));
		qte.qtesp2icon = Gesture(Child(qte.specialpanel, "Sp2Icon"));
		qte.gesturetimeslider = Child(qte.mainpanel, "Time").AddComponent<UISlider>();
		qte.sptimeslider = Child(qte.specialpanel, "Time").AddComponent<UISlider>();
		qte.rashtimeslider = Child(qte.rashpanel, "Time").AddComponent<UISlider>();
		qte.rashgaugeslider = Child(qte.rashpanel, "Gauge").AddComponent<UISlider>();
		qte.swipetimeslider = Child(qte.swipepanel, "Time").AddComponent<UISlider>();
		qte.swipegaugeslider = Child(qte.swipepanel, "Gauge").AddComponent<UISlider>();
		return qte;
	}

	// EventPfsm: the prologue, the waves and the endings call the manager back by name.
	static PlayMakerFSM EventGraph(GameObject go)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		FsmOwnerDefault manager = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = fsm.FsmVariables.GetFsmGameObject("BattleManager") };
		fsm.AddState("Wait")
			.AddState("Prologue", Effect(manager, PanelEffect.EffectType.READY), Call(manager, 2, "endPrologue")).On("FINISHED", "Fight")
			.AddState("Fight", Effect(manager, PanelEffect.EffectType.FIGHT)).On("FINISHED", "Wait")
			.AddState("EnemyDown", Call(manager, 1, "endDownEnemy"))
			.AddState("EnemyEntry", Call(manager, 1, "endEntryEnemy"))
			.AddState("GameClear", Effect(manager, PanelEffect.EffectType.CLEAR), Call(manager, 2, "endGameClear"))
			.AddState("TimeUp", Effect(manager, PanelEffect.EffectType.TIMEUP), Call(manager, 2, "endGameOver"))
			.AddState("GameOver", Effect(manager, PanelEffect.EffectType.LOSE), Call(manager, 2, "endGameOver"))
			.Global("PROLOGUE", "Prologue").Global("BATTLE_WAIT", "Wait")
			.Global("ENEMY_DOWN", "EnemyDown").Global("ENEMY_SP_DOWN", "EnemyDown").Global("ENEMY_ENTRY", "EnemyEntry")
			.Global("GAME_CLEAR", "GameClear").Global("TIME_OVER_WIN", "GameClear")
			.Global("TIME_OVER_LOSE", "TimeUp").Global("GAME_OVER", "GameOver").Global("PLAYER_SP_DOWN", "GameOver");
		return fsm;
	}

	static PlayMakerFSM Idle(GameObject go) { return go.AddComponent<PlayMakerFSM>().AddState("Wait"); }

	// An action as the editor makes it: its defaults, then the table's values.
	static T Act<T>(Action<T> set) where T : FsmStateAction, new()
	{
		T action = new T();
		action.Reset();
		set(action);
		return action;
	}

	static WaitSendMessage Call(FsmOwnerDefault target, float seconds, string method)
	{
		return Act<WaitSendMessage>(a => { a.gameObject = target; a.time = seconds; a.functionCall = new FunctionCall { FunctionName = method }; });
	}

	static PanelEffect Effect(FsmOwnerDefault manager, PanelEffect.EffectType type)
	{
		return Act<PanelEffect>(a => { a.gameObject = manager; a.type = type; });
	}

	// A panel effect's prefab: it removes itself after two seconds.
	static GameObject Effect(string name)
	{
		GameObject prefab = Runtime.Prefab(name);
		prefab.AddComponent<DbsEffDestroySet>();
		return prefab;
	}

	static DbsGestureObject Gesture(GameObject go)
	{
		DbsGestureObject g = go.AddComponent<DbsGestureObject>();
		g.Base = Child(go, "Base").AddComponent<UISprite>();
		g.Arrow = Child(go, "Arrow").AddComponent<UISprite>();
		g.Emblem = Child(go, "Emblem").AddComponent<UISprite>();
		return g;
	}

	static UISlider Slider(DbsBattleUi ui, string path) { return Child(ui.Anchor, path).AddComponent<UISlider>(); }

	static GameObject Box(GameObject parent, string name, int layer, Vector3 at, Vector3 size)
	{
		GameObject go = Child(parent, name);
		go.layer = layer;
		go.transform.localPosition = at;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static GameObject Place(GameObject go, Vector3 at) { go.transform.position = at; return go; }
	static GameObject Child(GameObject parent, string path) { return parent.transform.Find(path).gameObject; }
	static GameObject Hide(GameObject go) { go.SetActive(false); return go; }
}

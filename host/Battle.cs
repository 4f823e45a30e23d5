// The battle level (index 1, "gamescene"): the objects its scene holds and the inspector fields the
// code dereferences, as a table, and the smallest FSM graphs that the code's events and callbacks name.
using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Zalledex.dbsp;
using static Game;

/// <summary>
/// Builds the battle scene in code: the field and its two cameras, the battle manager with its UI
/// and QTE panel, the two actors, and the PlayMaker graphs that drive them. Each object is wired
/// into the fields of the components that use it. Build is the single entry point. It fills the
/// manager's fields before creating the actors, because Actor reads manager.ui. It also builds
/// EventPfsm before the senzu buttons and the QTE panel before InputPfsm, because each later step
/// takes the earlier result. The graphs are written as chained tables: AddState names a state with
/// its actions, and On and Global add transitions to the state last named.
/// </summary>
public static class Battle
{
	// Layers the battle's raycasts use: UI buttons, the near tap zones, the charge plane, the far zones.
	const int UiLayer = 9, NearLayer = 10, PlaneLayer = 11, FarLayer = 14;

	/// <summary>
	/// Assembles the whole level in one pass, where order matters whenever a later step reads an
	/// earlier one. manager.ui is set before Actor copies it into each actor. The gesture system
	/// exists before BuildQte takes it. EventPfsm exists before the senzu buttons target it. The
	/// QTE panel exists before InputGraph is given its object.
	/// </summary>
	public static void Build()
	{
		GameObject field = Runtime.SceneObject("Field");
		GameObject rig = Runtime.SceneObject("CameraRig");
		GameObject view = Child(rig, "Main Camera");
		view.tag = "MainCamera";
		// ~(1 << 9) clears only bit 9, so the main view draws every layer except the UI's; the
		// orthographic camera below draws that layer alone with the opposite mask.
		view.AddComponent<Camera>().cullingMask = ~(1 << UiLayer);
		// The charge plane is a thin 40 by 30 box 3 units ahead of the field on its own layer, so
		// a ray masked to PlaneLayer meets it and nothing else.
		Box(field, "ChargePlane", PlaneLayer, new Vector3(0, 0, 3), new Vector3(40, 30, 0.1f));

		GameObject uiRoot = Runtime.SceneObject("BattleUi");
		GameObject uiCamera = Child(uiRoot, "Camera");
		// The UI tree is lifted to 100 units up in world space, well away from the actors, whose
		// bases stand at y -1 and -0.5.
		uiRoot.transform.position = new Vector3(0, 100, 0);
		Camera camera2d = uiCamera.AddComponent<Camera>();
		camera2d.orthographic = true;
		camera2d.cullingMask = 1 << UiLayer;
		GameObject managerObject = Runtime.SceneObject("BattleManager");
		DbsBattleManager manager = managerObject.AddComponent<DbsBattleManager>();
		// BuildUi gets the manager's object as the target of its buttons' messages, so presses
		// reach the manager's components by method name.
		DbsBattleUi ui = BuildUi(Child(uiCamera, "Anchor"), managerObject);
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
		// Each miss box shares a layer with its tap zones and is larger than them: NearMiss is 12
		// by 8 at z 5, and FarMiss is 80 by 50 at z 40. Only FarMiss carries DbsMissFarObject.
		manager.nearmissObject = Box(field, "NearMiss", NearLayer, new Vector3(0, 0, 5), new Vector3(12, 8, 0.2f));
		manager.farmissObject = Box(field, "FarMiss", FarLayer, new Vector3(0, 0, 40), new Vector3(80, 50, 0.2f));
		manager.farmissObject.AddComponent<DbsMissFarObject>();
		// The control collider sits at the UI camera's origin on layer 0 with unit size, and the
		// manager keeps only its BoxCollider.
		manager.controlcollider = Box(uiCamera, "ControlCollider", 0, Vector3.zero, Vector3.one).GetComponent<BoxCollider>();

		// The player's near and far spots are the same point, (0, -1, 1.5). The enemy's near spot
		// is 3 units further out at z 4.5 and its far spot is at z 30, so moving far takes it 25.5
		// units back.
		DbsActorController player = Actor(manager, field, "p1", new Vector3(0, -1, 1.5f), new Vector3(0, -1, 1.5f));
		DbsActorController enemy = Actor(manager, field, "p2", new Vector3(0, -0.5f, 4.5f), new Vector3(0, -0.5f, 30));
		// Each actor's target is the other one, which can only be set once both exist.
		player.targetActorCont = enemy;
		enemy.targetActorCont = player;
		manager.playerActor = player.gameObject;
		manager.enemyActor = enemy.gameObject;
		// The player's far collider hangs 2 units ahead of its base on layer 0, and only the
		// manager is given it.
		manager.playerfarcollider = Box(player.actorbase, "FarCollider", 0, new Vector3(0, 0, 2), new Vector3(3, 3, 0.2f)).GetComponent<BoxCollider>();
		// The tap zones move with the enemy: near, its head and body lie within the near rays' 6
		// units; far, its far zone lies beyond them.
		GameObject enemyBase = enemy.actorbase;
		manager.headObject = Box(enemyBase, "Head", NearLayer, new Vector3(0, 1.7f, -0.5f), new Vector3(1.2f, 1, 0.5f));
		manager.bodyObject = Box(enemyBase, "Body", NearLayer, new Vector3(0, 0.5f, -0.5f), new Vector3(1.6f, 1.4f, 0.5f));
		// Far is a 6 by 6 box on the far layer, 1 up on the enemy's base and larger than head and
		// body. Like them it travels with the base between the near and far spots.
		manager.farObject = Box(enemyBase, "Far", FarLayer, new Vector3(0, 1, 0), new Vector3(6, 6, 1));

		// npcflg is set on the enemy only, and only the enemy gets DbsActorAI, which is linked to
		// its controller both ways below.
		player.npcflg = false;
		enemy.npcflg = true;
		player.viewcamera = view;
		player.groundobject = manager.ground;
		// Only the player gets a ki slider; the enemy gets only tairyokuslider. The paths are
		// taken under the UI's Anchor, where BuildUi put BattleUiPanel.
		player.kislider = Slider(ui, "BattleUiPanel/PlayerKi");
		player.tairyokuslider = Slider(ui, "BattleUiPanel/PlayerHp");
		enemy.tairyokuslider = Slider(ui, "BattleUiPanel/EnemyHp");
		// The charge position and the five charge and kidame effect prefabs are set here on the
		// player only.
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

		// The ki blasts' prefabs: the shot flies by DdsEffFireBall, its trigger body below it.
		foreach (string name in DbsDataHeader.EffectName)
			if (name.EndsWith("_ball")) Resources.Add("Prefab/Effect/" + name, Shot(name));

		// The tutorial's panel: its next button hands its event to the graph.
		GameObject panel = Runtime.Prefab("TutorialPanel");
		// The tutorial's Next box sits on the UI layer, and its NextState message goes to the
		// panel's own object, which carries DbsTutorialPanelScript.
		DbsTutorialPanelScript tutorial = panel.AddComponent<DbsTutorialPanelScript>();
		tutorial.nextButton = Box(panel, "Next", UiLayer, new Vector3(0, 0, 1), new Vector3(2, 1, 0.1f)).AddComponent<UIButtonMessage>();
		tutorial.nextButton.target = panel;
		tutorial.nextButton.functionName = "NextState";
		// The guard button gets a UIButtonSendEvent that fires on press. It is passed to
		// EventGraph, whose TutorialGuard state sets its event so the tutorial can wait on that
		// press.
		GameObject guard = Child(ui.NomalWindow, "Guard");
		guard.AddComponent<UIButtonSendEvent>().trigger = UIButtonSendEvent.Trigger.OnPress;
		manager.EventPfsm = EventGraph(Child(managerObject, "EventPfsm"), Child(field, "EntryOffset"), panel, guard);
		// Both senzu windows start hidden; EventPfsm's states show and hide them. Their buttons
		// send YES, NO or BUY straight to that FSM.
		manager.usesenzuwindow = Hidden(Child(ui.Anchor, "SenzuUse"));
		SendButton(manager.usesenzuwindow, "Yes", new Vector3(-2, 0, 1), manager.EventPfsm, "YES");
		SendButton(manager.usesenzuwindow, "No", new Vector3(2, 0, 1), manager.EventPfsm, "NO");
		manager.buysenzuwindow = Hidden(Child(ui.Anchor, "SenzuBuy"));
		SendButton(manager.buysenzuwindow, "Buy", new Vector3(-2, 0, 1), manager.EventPfsm, "BUY");
		SendButton(manager.buysenzuwindow, "No", new Vector3(2, 0, 1), manager.EventPfsm, "NO");
		Box(ui.Anchor, "TestEnd", UiLayer, new Vector3(7, 4, 1), new Vector3(1, 1, 0.1f)).AddComponent<DbsTestEnd>();
		// BuildQte needs the gesture system set above. The panel it returns is handed to
		// InputGraph next, whose QTE states call into it.
		manager.qtepanel = BuildQte(Child(uiCamera, "Anchor/Qte"), manager.gesturesystem, player);
		manager.InputPfsm = InputGraph(Child(managerObject, "InputPfsm"), managerObject, ui.gameObject, manager.qtepanel.gameObject);
		// One method builds both special graphs: true gives the player's SP_<type>_p1 chains,
		// false the enemy's SP_<type>_p2 chains with their counters.
		manager.specialPlayerPfsm = SpecialGraph(Child(managerObject, "SpecialPlayerPfsm"), true);
		manager.specialEnemyPfsm = SpecialGraph(Child(managerObject, "SpecialEnemyPfsm"), false);
		// The camera graph lives on the main view itself and turns it about the enemy's base, not
		// the enemy's root.
		manager.cameraPfsm = CameraGraph(view, Child(rig, "Home"), enemy.actorbase);
	}

	/// <summary>
	/// Creates one actor under its own name and tag and places its near and far spots as field
	/// children named &lt;name&gt;Near and &lt;name&gt;Far. It starts the base at the near spot,
	/// then builds the collider and ActPfsm. The graph comes last because EnemyGraph's move states
	/// read nearPos and farPos. actor.ui is copied from the manager, so the manager's ui must
	/// already be set.
	/// </summary>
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
		// The hit box is a trigger 1.5 by 2.5 by 1.5, centred 1 up on the base on layer 0.
		// DbsActorCollider on it is given the manager, its actor and the four prefabs it spawns.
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
		// Only the actor named p2 gets the enemy graph; any other name gets the player's.
		ActorGraph(actor.ActPfsm, actor, manager.gameObject, name == "p2");
		return actor;
	}

	/// <summary>
	/// All thirteen events become global transitions into Damage, so each reaches Damage from any
	/// state of an actor's graph.
	/// </summary>
	static readonly string[] Hits = { "ACT_DAMAGE_BODY", "ACT_DAMAGE_HEAD", "ACT_DAMAGE_HBODY", "ACT_DAMAGE_HHEAD", "ACT_DAMAGE_COMB2",
		"ACT_DAMAGE_COMB3", "ACT_DAMAGE_COMB4", "ACT_DAMAGE_COMB5", "ACT_DAMAGE_KIDAN", "ACT_DAMAGE_SMASH", "ACT_SP_FISTFIGHT", "ACT_BLOW", "ACT_GBLOW" };
	/// <summary>
	/// These six events lead to Avoid from every state Dodge is applied to: Stand_Wait in both
	/// graphs, and the player's WaitAttack and Combo.
	/// </summary>
	static readonly string[] Dodges = { "ACT_STEP_LEFT", "ACT_STEP_RIGHT", "ACT_JUSTAVOID", "ACT_JUSTAVOIDDASH", "ACT_AVOIDDASH_LEFT", "ACT_AVOIDDASH_RIGHT" };

	// ActPfsm: each event the actor's code sends leads to the callbacks its name says. Each actor
	// waits in Game_Init until its start event, as startBattle needs.
	static void ActorGraph(PlayMakerFSM fsm, DbsActorController actor, GameObject managerObject, bool npc)
	{
		// A default FsmOwnerDefault stands for the FSM's own object, here the actor's root where
		// DbsActorController sits, so Call(self, ...) messages reach the actor.
		FsmOwnerDefault self = new FsmOwnerDefault();
		FsmOwnerDefault manager = Target(managerObject);
		// ComboCount starts at 1 and is shared by the states below: both graphs raise it on each
		// combo blow, and several of their end states set it back to 1.
		FsmInt combo = fsm.FsmVariables.GetFsmInt("ComboCount");
		combo.Value = 1;
		// INIT_ACTOR and SP_WAIT are globals, reaching Stand_Wait and SP_Wait from any state.
		// GuardHit waits 0.2 s and returns to Guarding unless ACT_ENDGURAD comes first. Avoid
		// calls Avoid at 0.01 s and endAvoid at 0.8 s before returning to Stand_Wait.
		fsm.AddState("Game_Init")
			.AddState("Stand_Wait").On("ACT_GURAD", "Guard").On("ACT_ACCUMULATE", "Accumulate")
			.AddState("SP_Wait")
			.AddState("Damage", Call(self, 0.5f, "resetEffect")).On("FINISHED", "Stand_Wait")
			.AddState("Guard", Call(self, 0.01f, "Proc_Guard")).On("FINISHED", "Guarding")
			.AddState("Guarding").On("ACT_ENDGURAD", "GuardEnd").On("ACT_GUARD_DAMAGE", "GuardHit").On("ACT_DAMAGE_SMASH", "GuardCrash")
			.AddState("GuardHit", Act<Wait>(a => { a.time = 0.2f; })).On("FINISHED", "Guarding").On("ACT_ENDGURAD", "GuardEnd")
			.AddState("GuardEnd", Call(self, 0.01f, "endProc_Guard")).On("FINISHED", "Stand_Wait")
			.AddState("GuardCrash", Call(self, 0.6f, "endProc_GuardCrash")).On("FINISHED", "Stand_Wait")
			.AddState("Accumulate", Call(self, 0.01f, "startAccumulate")).On("FINISHED", "Accumulating")
			// The enemy gathers ki for a while; the player, until the button is let go.
			.AddState("Accumulating", npc ? new FsmStateAction[] { Call(self, 2, "finishAccumulate") } : new FsmStateAction[0])
			.On("ACT_ENDACCUMULATE", "AccumulateEnd").On("FINISHED", "Stand_Wait")
			.AddState("AccumulateEnd", Call(self, 0.01f, "finishAccumulate")).On("FINISHED", "Stand_Wait")
			.AddState("Avoid", Call(self, 0.01f, "Avoid"), Call(self, 0.8f, "endAvoid")).On("FINISHED", "Stand_Wait")
			.Global("INIT_ACTOR", "Stand_Wait").Global("SP_WAIT", "SP_Wait");
		foreach (string hit in Hits) fsm.Global(hit, "Damage");
		// Naming Stand_Wait again gives it the six dodge transitions; PlayerGraph and EnemyGraph
		// name it once more for their own events.
		Dodge(fsm.AddState("Stand_Wait"));
		if (npc) EnemyGraph(fsm, actor, self, manager, combo);
		else PlayerGraph(fsm, self, manager, combo);
	}

	// The player: a tap waits to attack and, held, charges; a hit opens the combo window, where
	// the next tap goes on with the next blow (the fifth a hook); a far tap fires a ki blast.
	static void PlayerGraph(PlayMakerFSM fsm, FsmOwnerDefault self, FsmOwnerDefault manager, FsmInt combo)
	{
		// From Stand_Wait, a tap goes to WaitAttack, a far tap to Kidan, and CK_SPECIAL to
		// SpecialSelect, which plays system sound 1 and starts the selection. Only CK_NG leads on
		// from there, to SpecialMiss and back to Stand_Wait.
		fsm.AddState("Stand_Wait").On("ACT_WAITATTACK", "WaitAttack").On("ACT_KIDAN", "Kidan").On("CK_SPECIAL", "SpecialSelect")
			.AddState("SpecialSelect", Act<DbsCallSystemSe>(a => { a.seno = 1; }), Call(self, 0.01f, "StartSelectSpecial")).On("CK_NG", "SpecialMiss")
			.AddState("SpecialMiss", Call(self, 0.01f, "MissSelectSpecial")).On("FINISHED", "Stand_Wait");
		// Holding climbs a ladder. WaitAttack calls chargeStart 0 at 0.5 s, ChargeS calls
		// chargeStart 1 at 0.6 s, and ChargeM calls chargeStart 2 at 0.6 s, each FINISHED moving
		// one rung up. ChargeL has no FINISHED, so it holds until an event. A release from any
		// rung returns through Release.
		Dodge(fsm.AddState("WaitAttack", Call(self, 0.01f, "waitloopAttack"), Call(self, 0.5f, "chargeStart", (FsmInt)0)).On("FINISHED", "ChargeS")
			.On("ACT_ATTACK", "Attack").On("ACT_KIDAN", "Kidan").On("ACT_RELEASECHARGE", "Release"));
		// The rung decides the blow: ACT_ATTACK in WaitAttack or ChargeS is a plain Attack, in
		// ChargeM a Smash, in ChargeL a Blow. ACT_KIDAN from ChargeM or ChargeL checks ki against
		// 10; CHARGED fires the charged shot, and PLAIN falls back to Kidan. Attack compares
		// ComboCount with 5: 1 to 4 give PUNCH, 5 or more give HOOK. Punch and Hook have no
		// FINISHED and leave only on the hit, miss or guard events.
		fsm.AddState("ChargeS", Call(self, 0.6f, "chargeStart", (FsmInt)1)).On("FINISHED", "ChargeM")
			.On("ACT_ATTACK", "Attack").On("ACT_KIDAN", "Kidan").On("ACT_RELEASECHARGE", "Release")
			.AddState("ChargeM", Call(self, 0.6f, "chargeStart", (FsmInt)2)).On("FINISHED", "ChargeL")
			.On("ACT_ATTACK", "Smash").On("ACT_KIDAN", "ChargeKidan").On("ACT_RELEASECHARGE", "Release")
			.AddState("ChargeL").On("ACT_ATTACK", "Blow").On("ACT_KIDAN", "ChargeKidan").On("ACT_RELEASECHARGE", "Release")
			// A charge let go far away fires a charged ki blast, if ki allows.
			.AddState("ChargeKidan", Act<CheckKiryoku>(a => { a.actorObject = self; a.checkkiryoku = 10; a.okEvent = new FsmEvent("CHARGED"); a.ngEvent = new FsmEvent("PLAIN"); }))
			.On("CHARGED", "ChargeShot").On("PLAIN", "Kidan")
			.AddState("ChargeShot", Call(self, 0.1f, "Action_ChargeKidan", (FsmString)"right"), Call(self, 0.4f, "resetEffect")).On("FINISHED", "Stand_Wait")
			.AddState("Release", Set(combo, 1)).On("FINISHED", "Stand_Wait")
			.AddState("Attack", Act<IntCompare>(a => { a.integer1 = combo; a.integer2 = 5; a.equal = a.greaterThan = new FsmEvent("HOOK"); a.lessThan = new FsmEvent("PUNCH"); }))
			.On("PUNCH", "Punch").On("HOOK", "Hook")
			.AddState("Punch", Act<ActionComb>(a => { a.gameObject = self; }), Call(self, 0.05f, "PunchAnim", combo), Call(self, 0.1f, "Attack", combo))
			.On("ACT_COMBO", "Combo").On("ACT_MISSATTACK", "Miss").On("ACT_GUARDATTACK", "Miss")
			.AddState("Hook", Act<ActionComb>(a => { a.gameObject = self; }), Call(self, 0.05f, "HookAnim", (FsmString)"right"), Call(self, 0.1f, "Hook_Attack", combo))
			.On("ACT_COMBO", "ComboEnd").On("ACT_MISSATTACK", "Miss").On("ACT_GUARDATTACK", "Miss")
			.AddState("Smash", Call(self, 0.1f, "Charge_Attack", (FsmString)"smash")).On("FINISHED", "AttackEnd")
			.AddState("Blow", Call(self, 0.1f, "Charge_Attack", (FsmString)"blow")).On("FINISHED", "AttackEnd")
			.AddState("AttackEnd", Set(combo, 1), Call(self, 0.4f, "resetEffect")).On("FINISHED", "Stand_Wait");
		// A landed punch opens Combo, which shows the indicator, raises ComboCount by one and
		// calls endAttack at 0.8 s. A tap before then (ACT_WAITATTACK) returns to WaitAttack with
		// the raised count, so after the fourth punch the count is 5 and the next Attack hooks.
		Dodge(fsm.AddState("Combo", Effect(manager, PanelEffect.EffectType.COMBOINDICAT), Add(combo, 1), Call(self, 0.8f, "endAttack"))
			.On("FINISHED", "ComboEnd").On("ACT_WAITATTACK", "WaitAttack"));
		// ComboEnd, Miss, AttackEnd and Release each set ComboCount back to 1, so the next run
		// starts from a punch.
		fsm.AddState("ComboEnd", Effect(manager, PanelEffect.EffectType.OFFINDICAT), Set(combo, 1), Call(self, 0.3f, "endAttack")).On("FINISHED", "Stand_Wait")
			.AddState("Miss", Set(combo, 1), Call(self, 0.3f, "resetEffect")).On("FINISHED", "Stand_Wait")
			.AddState("Kidan", Call(self, 0.1f, "Action_RashKidan", (FsmString)"right"), Call(self, 0.4f, "resetEffect")).On("FINISHED", "Stand_Wait");
	}

	// The enemy: what its AI asks for, with the escape marks that give the player a moment to dodge.
	static void EnemyGraph(PlayMakerFSM fsm, DbsActorController actor, FsmOwnerDefault self, FsmOwnerDefault manager, FsmInt combo)
	{
		// The enemy's timings come from its FSM's named variables (ChargeAvoidTime,
		// ChargeAvoidJustTime, ChargeTime), and its strings come from RashKidanA and
		// ChargeHandName.
		FsmVariables v = fsm.FsmVariables;
		// MoveFar and Arrive move this base, not the actor's root, onto farPos and nearPos.
		FsmOwnerDefault body = Target(actor.actorbase);
		// Stand_Wait takes the AI's requests as events. START_SPECIAL_A and START_SPECIAL_B call
		// StartAISpecialNo with 0 and 1 and return at once.
		fsm.AddState("Stand_Wait").On("ACT_ATTACK", "EnemyAttack").On("ACT_CHARGE_ATTACK", "Charge1").On("ACT_CHARGE2_ATTACK", "Charge2")
			.On("ACT_KIDAN", "Kidan").On("ACT_CHARGE_KIDAN", "ChargeKidan").On("ACT_MOVE_LINE", "MoveLine")
			.On("ACT_MOVE_FAR", "MoveFar").On("ACT_MOVE_NEAR", "MoveNear").On("START_SPECIAL_A", "SpecialA").On("START_SPECIAL_B", "SpecialB")
			.AddState("SpecialA", Call(self, 0.01f, "StartAISpecialNo", (FsmInt)0)).On("FINISHED", "Stand_Wait")
			.AddState("SpecialB", Call(self, 0.01f, "StartAISpecialNo", (FsmInt)1)).On("FINISHED", "Stand_Wait");
		// An attack run shows the escape mark, sets ComboCount to 1, and then Hit attacks at 0.5 s
		// with that count. Each ACT_COMBOATTACK passes through Combo, which adds one and re-enters
		// Hit, so a three-blow run attacks with 1, 2, then 3. FINISHED or a guard ends it at
		// AttackEnd, which clears the mark.
		fsm.AddState("EnemyAttack", Effect(manager, PanelEffect.EffectType.ESCAPEINDICAT), Call(self, 0.01f, "setStateAttack"), Set(combo, 1)).On("FINISHED", "Hit")
			// check_AttackRash answers ACT_COMBOATTACK or FINISHED; the last call is the state's limit.
			.AddState("Hit", Call(self, 0.5f, "Attack", combo), Call(self, 0.6f, "check_AttackRash"), Call(self, 3, "endAttack"))
			.On("ACT_COMBOATTACK", "Combo").On("FINISHED", "AttackEnd").On("ACT_GUARDATTACK", "AttackEnd")
			.AddState("Combo", Add(combo, 1)).On("FINISHED", "Hit")
			.AddState("AttackEnd", Effect(manager, PanelEffect.EffectType.OFFINDICAT), Call(self, 0.3f, "endAttack")).On("FINISHED", "Stand_Wait");
		// Charge1 and Charge2 differ only in the final blow. Both show the escape mark, call
		// chargeStart 1, then chargeStart 2 after ChargeAvoidTime. Just then shows the just-escape
		// mark, calls chargeStart 3, and after ChargeAvoidJustTime strikes with smash for 1 and
		// blow for 2.
		foreach (string n in new[] { "1", "2" })
			fsm.AddState("Charge" + n, Effect(manager, PanelEffect.EffectType.ESCAPEINDICAT), Call(self, 0.01f, "chargeStart", (FsmInt)1),
					Call(self, v.GetFsmFloat("ChargeAvoidTime"), "chargeStart", (FsmInt)2)).On("FINISHED", "Just" + n)
				.AddState("Just" + n, Effect(manager, PanelEffect.EffectType.JUSTESCAPEINDICAT), Call(self, 0.01f, "chargeStart", (FsmInt)3),
					Call(self, v.GetFsmFloat("ChargeAvoidJustTime"), "Charge_Attack", (FsmString)(n == "1" ? "smash" : "blow"))).On("FINISHED", "AttackEnd");
		// Kidan fires at 0.3 s and checks at 0.4 s, and another ACT_KIDAN re-enters it for the
		// next shot. ChargeKidan fires after ChargeTime and spawns the charge effect at the right
		// hand. MoveNear calls StartMoveNear and setUpDistance near before Arrive moves the base;
		// MoveFar moves first and then calls setUpDistance far.
		fsm.AddState("Kidan", Call(self, 0.3f, "Action_RashKidan", v.GetFsmString("RashKidanA")), Call(self, 0.4f, "check_KidanRash"), Call(self, 1, "resetEffect"))
			.On("ACT_KIDAN", "Kidan").On("FINISHED", "Stand_Wait")
			.AddState("ChargeKidan", Effect(manager, PanelEffect.EffectType.ESCAPEINDICAT), Call(self, v.GetFsmFloat("ChargeTime"), "Action_ChargeKidan", v.GetFsmString("ChargeHandName")),
				Act<CreateActorEffectObject>(a => { a.actorObject = self; a.effecttype = DbsActorHeader.ActorEffectType.chargekidaneffect; a.spawnType = CreateActorEffectObject.SPAWNTYPE.RIGHTHAND; a.spawnPoint = v.GetFsmGameObject("SpawnPoint"); a.storeObject = v.GetFsmGameObject("tmpEffect"); }))
			.On("FINISHED", "AttackEnd")
			.AddState("MoveLine", Call(self, 0.01f, "check_LineMove"), Call(self, 1, "resetEffect")).On("FINISHED", "Stand_Wait")
			.AddState("Moving", Call(self, 0.8f, "resetEffect")).On("FINISHED", "Stand_Wait")
			.AddState("MoveFar", Move(body, actor.farPos), Call(self, 0.01f, "setUpDistance", (FsmString)"far")).On("FINISHED", "Stand_Wait")
			.AddState("MoveNear", Call(self, 0.01f, "StartMoveNear"), Call(self, 0.8f, "setUpDistance", (FsmString)"near")).On("FINISHED", "Arrive")
			.AddState("Arrive", Move(body, actor.nearPos), Call(self, 0.01f, "endMoveNear")).On("FINISHED", "Stand_Wait");
		// MoveLine answers ACT_MOVE_LINE_0 to ACT_MOVE_LINE_7 by going to Moving, which calls
		// resetEffect at 0.8 s before Stand_Wait. With none of them, it returns through its own
		// FINISHED.
		for (int line = 0; line < 8; line++) fsm.AddState("MoveLine").On("ACT_MOVE_LINE_" + line, "Moving");
	}

	/// <summary>
	/// Adds the six Dodges transitions to the state last named and hands the FSM back, so the call
	/// can wrap a chain.
	/// </summary>
	static PlayMakerFSM Dodge(PlayMakerFSM fsm)
	{
		foreach (string d in Dodges) fsm.On(d, "Avoid");
		return fsm;
	}

	/// <summary>
	/// Builds the battle UI under the anchor and records each part in DbsBattleUi; the buttons'
	/// messages go to the manager object passed in.
	/// </summary>
	static DbsBattleUi BuildUi(GameObject anchor, GameObject manager)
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
		// The buttons, on the UI layer where the finger's raycast finds them.
		Button(ui.NomalWindow, "Guard", new Vector3(-6, -3, 1), manager, "PushGuard", "ReleaseGuard");
		// Guard and Accumulate each send one message on press and another on release, as 2 by 2
		// boxes on the UI layer.
		Button(ui.NomalWindow, "Accumulate", new Vector3(-3, -3, 1), manager, "PushAccumulate", "ReleaseAccumulate");
		// SpecialButton gets neither a press nor a release message, then gets a single click
		// message, ClickSpecial.
		ui.SpecialButton = Button(ui.NomalWindow, "SpecialButton", new Vector3(6, -3, 1), manager, null, null);
		Message(ui.SpecialButton, manager, "ClickSpecial", UIButtonMessage.Trigger.OnClick);
		ui.SpecialWindow = Child(anchor, "SpecialWindow");
		ui.sp1gesture = Gesture(Child(ui.SpecialWindow, "Sp1Gesture"));
		ui.sp2gesture = Gesture(Child(ui.SpecialWindow, "Sp2Gesture"));
		ui.sptimer = Child(ui.SpecialWindow, "SpTimer").AddComponent<UISlider>();
		// The damage and guard windows start hidden and carry an Animation component.
		ui.DamageWindow = Hidden(Child(anchor, "DamageWindow"));
		ui.DamageWindow.AddComponent<Animation>();
		ui.GuardWindow = Hidden(Child(anchor, "GuardWindow"));
		ui.GuardWindow.AddComponent<Animation>();
		ui.emptywindow = Child(anchor, "EnergyEmpty");
		ui.P1DamageDisplayWindow = Child(anchor, "P1Damage");
		ui.P2DamageDisplayWindow = Child(anchor, "P2Damage");
		// Each shown effect prefab comes from Effect(name); the damage one also gets a label.
		ui.originaldamageobj = Effect("Damage");
		ui.originaldamageobj.AddComponent<UILabel>();
		ui.CombDisplay = Child(anchor, "Comb");
		ui.CombDisplayP2 = Child(anchor, "CombP2");
		ui.combObj = Effect("CombNo");
		ui.combObjP2 = Effect("CombNoP2");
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

	/// <summary>
	/// Gives the QTE panel its gesture system and player, and four sub-panels that start hidden.
	/// Each has the icons or the time and gauge sliders its mode uses.
	/// </summary>
	static DbsQteManager BuildQte(GameObject panel, GestureSystem gestures, DbsActorController player)
	{
		DbsQteManager qte = panel.AddComponent<DbsQteManager>();
		qte.gesturesystem = gestures;
		qte.player = player;
		qte.mainpanel = Hidden(Child(panel, "Gesture"));
		qte.specialpanel = Hidden(Child(panel, "Special"));
		qte.rashpanel = Hidden(Child(panel, "Rash"));
		qte.swipepanel = Hidden(Child(panel, "Swipe"));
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

	// EventPfsm: the enemy's entry (its animation played through), the waves and the endings call
	// the manager back by name.
	// A lost battle offers a senzu: its use window with one left, else the buy window.
	// A quest with a tutorial shows its panel after the prologue, then waits for the guard button.
	static PlayMakerFSM EventGraph(GameObject go, GameObject entryOffset, GameObject tutorialPanel, GameObject guard)
	{
		// Var refers to the FSM's named GameObject variables, so these targets are whatever
		// BattleManager, EnemyActor, Player_Object and the senzu window variables hold when a
		// state runs.
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		FsmOwnerDefault manager = Var(fsm, "BattleManager"), self = new FsmOwnerDefault();
		FsmOwnerDefault enemy = Var(fsm, "EnemyActor"), player = Var(fsm, "Player_Object");
		FsmOwnerDefault use = Var(fsm, "SenzuUseWindow"), buy = Var(fsm, "SenzuBuyWindow");
		// PROLOGUE shows READY and plays the enemy's entry. Tutorial? then compares TutorialID
		// with 255: equal goes straight to Ready, and any other value shows the panel and, after
		// NEXT, waits for GUARDED. Ready calls endPrologue after 1 s, and Fight shows FIGHT before
		// Wait. ENEMY_ENTRY replays the entry for the next enemy. After a senzu is used,
		// CheckStamina chooses Resume or GameOver. After the shop, Bought? checks again and goes
		// to the use window, or to GameOver with none.
		fsm.AddState("Wait")
			.AddState("Prologue", Effect(manager, PanelEffect.EffectType.READY), Entry(enemy, entryOffset)).On("ENTRY", "Entering")
			.AddState("Entering", Entered(enemy)).On("ENTERED", "Tutorial?")
			.AddState("Tutorial?", Act<IntCompare>(a => { a.integer1 = fsm.FsmVariables.GetFsmInt("TutorialID"); a.integer2 = 255; a.equal = new FsmEvent("NONE"); a.lessThan = a.greaterThan = new FsmEvent("TUTORIAL"); }))
			.On("NONE", "Ready").On("TUTORIAL", "Tutorial")
			.AddState("Tutorial", Act<CreateTutorialObject>(a => { a.tutorialObject = new FsmGameObject { Value = tutorialPanel }; a.eventTarget = self; a.sendEvent = new FsmEvent("NEXT"); }))
			.On("NEXT", "TutorialGuard")
			.AddState("TutorialGuard", Act<SetButtonEvent>(a => { a.pfmsObject = self; a.tutorialObject = Target(guard); a.eventname = "GUARDED"; }))
			.On("GUARDED", "Ready")
			.AddState("Ready", Call(manager, 1, "endPrologue")).On("FINISHED", "Fight")
			.AddState("Fight", Effect(manager, PanelEffect.EffectType.FIGHT)).On("FINISHED", "Wait")
			.AddState("EnemyDown", Call(manager, 1, "endDownEnemy"))
			.AddState("EnemyEntry", Entry(enemy, entryOffset)).On("ENTRY", "NextEntering")
			.AddState("NextEntering", Entered(enemy)).On("ENTERED", "NextReady")
			.AddState("NextReady", Call(manager, 0.2f, "endEntryEnemy"))
			.AddState("GameClear", Effect(manager, PanelEffect.EffectType.CLEAR), Call(manager, 2, "endGameClear"))
			.AddState("TimeUp", Effect(manager, PanelEffect.EffectType.TIMEUP)).On("FINISHED", "Continue")
			.AddState("Continue", Act<CheckSenzu>(a => { a.okEvent = new FsmEvent("HAVE"); a.ngEvent = new FsmEvent("NONE"); })).On("HAVE", "UseWindow").On("NONE", "BuyWindow")
			.AddState("UseWindow", Show(use, true)).On("YES", "UseSenzu").On("NO", "GameOver")
			.AddState("UseSenzu", Show(use, false), Call(player, 0.01f, "useSenzu")).On("FINISHED", "Healed?")
			.AddState("Healed?", Act<CheckStamina>(a => { a.gameObject = player; a.OkEvent = new FsmEvent("UP"); a.NgEvent = new FsmEvent("DOWN"); }))
			.On("UP", "Resume").On("DOWN", "GameOver")
			.AddState("Resume", Call(manager, 0.5f, "endUseSenzu"))
			.AddState("BuyWindow", Show(buy, true)).On("BUY", "Shop").On("NO", "GameOver")
			.AddState("Shop", Show(buy, false), Call(manager, 0.01f, "callSenzuShop")).On("END_SHOP", "Bought?")
			.AddState("Bought?", Act<CheckSenzu>(a => { a.okEvent = new FsmEvent("HAVE"); a.ngEvent = new FsmEvent("NONE"); })).On("HAVE", "UseWindow").On("NONE", "GameOver")
			.AddState("GameOver", Show(use, false), Show(buy, false), Effect(manager, PanelEffect.EffectType.LOSE), Call(manager, 2, "endGameOver"))
			.Global("PROLOGUE", "Prologue").Global("BATTLE_WAIT", "Wait")
			.Global("ENEMY_DOWN", "EnemyDown").Global("ENEMY_SP_DOWN", "EnemyDown").Global("ENEMY_ENTRY", "EnemyEntry")
			.Global("GAME_CLEAR", "GameClear").Global("TIME_OVER_WIN", "GameClear")
			.Global("TIME_OVER_LOSE", "TimeUp").Global("GAME_OVER", "Continue").Global("PLAYER_SP_DOWN", "Continue");
		return fsm;
	}

	/// <summary>
	/// Shows or hides an object from the graph by activating or deactivating it.
	/// </summary>
	static ActivateGameObject Show(FsmOwnerDefault what, bool shown) { return Act<ActivateGameObject>(a => { a.gameObject = what; a.activate = shown; }); }

	// A window's button that sends its event to the FSM.
	static void SendButton(GameObject window, string name, Vector3 at, PlayMakerFSM fsm, string eventName)
	{
		// UIButtonSendEvent's functionName carries the FSM event to send, such as YES or BUY.
		UIButtonSendEvent send = Box(window, name, UiLayer, at, new Vector3(2, 1, 0.1f)).AddComponent<UIButtonSendEvent>();
		send.target = fsm;
		send.functionName = eventName;
	}

	// The enemy's entry animation: played, then waited for to its end.
	static PlayCorrectingAnimation Entry(FsmOwnerDefault enemy, GameObject offset)
	{
		// The enemy is both the base and the animated object, positionBase is the field's
		// EntryOffset, and blending is off. ENTRY is the start event that moves the graph on.
		return Act<PlayCorrectingAnimation>(a => { a.baseObject = a.animationObject = enemy; a.animName = "entry"; a.positionBase = new FsmObject { Value = offset.transform }; a.blendTime = 0f; a.startEvent = new FsmEvent("ENTRY"); });
	}
	/// <summary>
	/// Waits for the same entry clip to finish and sends ENTERED.
	/// </summary>
	static AnimationFinished Entered(FsmOwnerDefault enemy)
	{
		return Act<AnimationFinished>(a => { a.gameObject = enemy; a.animName = "entry"; a.finishEvent = new FsmEvent("ENTERED"); });
	}

	// InputPfsm: what a finger does in each mode: strokes recorded for a special's gesture or a
	// QTE's, taps and flicks counted in a rash or swipe QTE.
	static PlayMakerFSM InputGraph(GameObject go, GameObject managerObject, GameObject ui, GameObject qte)
	{
		// The mode is chosen by globals, and START_GES and START_QTE both lead to Qte. In each
		// drawing pair, recording stops and the line is hidden at 0.01 s, while the check runs at
		// 0.02 s, after them, so it reads a finished stroke. The special's check goes to the
		// manager, the QTE's to the panel. In Rash, a press selects the rash QTE and a release the
		// swipe one, each returning to Rash.
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		FsmOwnerDefault manager = Target(managerObject), panel = Target(qte);
		fsm.AddState("Nomal")
			.AddState("SpSelect", Call(Target(ui), 0.01f, "StartGesture")).On("EVENT_DOWN", "SpDraw")
			.AddState("SpDraw", Call(manager, 0.01f, "StartMouseRecord"), Call(manager, 0.01f, "setGestureLineFlg", (FsmBool)true)).On("EVENT_UP", "SpCheck")
			.AddState("SpCheck", Call(manager, 0.01f, "StopMouseRecord"), Call(manager, 0.01f, "setGestureLineFlg", (FsmBool)false), Call(manager, 0.02f, "checkSpecialGesture"))
			.AddState("Qte").On("EVENT_DOWN", "QteDraw")
			.AddState("QteDraw", Call(manager, 0.01f, "StartMouseRecord"), Call(manager, 0.01f, "setGestureLineFlg", (FsmBool)true)).On("EVENT_UP", "QteCheck")
			.AddState("QteCheck", Call(manager, 0.01f, "StopMouseRecord"), Call(manager, 0.01f, "setGestureLineFlg", (FsmBool)false), Call(panel, 0.02f, "checkQteGesture"))
			.AddState("Rash").On("EVENT_DOWN", "RashTap").On("EVENT_UP", "RashFlick")
			.AddState("RashTap", Call(panel, 0.01f, "selectQTE", (FsmString)"rash")).On("FINISHED", "Rash")
			.AddState("RashFlick", Call(panel, 0.01f, "selectQTE", (FsmString)"swipe")).On("FINISHED", "Rash")
			.AddState("Effect")
			.Global("NOMAL_SELECT", "Nomal").Global("SP_SELECT", "SpSelect").Global("START_GES", "Qte").Global("START_QTE", "Qte")
			.Global("START_RASHQTE", "Rash").Global("EVENT_EFFECT", "Effect");
		return fsm;
	}

	// cameraPfsm: the view turns about the enemy while a special or an ending plays, and comes home
	// when the battle goes on.
	static PlayMakerFSM CameraGraph(GameObject view, GameObject home, GameObject enemyBase)
	{
		// Battle moves the view to the rig's Home; Special turns it about the enemy's base with
		// rand 20.
		PlayMakerFSM fsm = view.AddComponent<PlayMakerFSM>();
		fsm.AddState("Battle", Move(new FsmOwnerDefault(), home.transform))
			.AddState("Special", Act<RotationAroundObject>(a => { a.gameObject = new FsmOwnerDefault(); a.targetObject = Target(enemyBase); a.rand = 20; }))
			.Global("INIT_BATTLE", "Battle").Global("SP_WAIT", "Special");
		return fsm;
	}

	/// <summary>
	/// The number of special types: the loops build states 0 to 10 and the counter events COUNTER_0
	/// to COUNTER_10.
	/// </summary>
	const int QteTypes = 11;

	// The special FSMs, a sequence for each QteType, "SP_<type>_p1" for the player's and
	// "SP_<type>_p2" for the enemy's: its effects, its QTE, SpDamage on the target, SpecialEnd.
	// The player's moves of type 1 have a rash QTE and of type 2 a swipe QTE that raise the blow;
	// against the enemy's, the player draws the asked shape, or a special's, to lessen it or strike back.
	static PlayMakerFSM SpecialGraph(GameObject go, bool player)
	{
		// Builds eleven chains on one FSM. Each starts from Wait on SP_<n>_p1 or SP_<n>_p2 and
		// ends in End. End checks the distance between EnemyActor and PlayerActor against 10 and,
		// after 0.5 s, calls SpecialEnd with near or far.
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		FsmVariables v = fsm.FsmVariables;
		FsmOwnerDefault manager = Var(fsm, "BattleManager"), self = new FsmOwnerDefault();
		FsmOwnerDefault user = Var(fsm, player ? "PlayerObject" : "EnemyObject"), target = Var(fsm, player ? "EnemyObject" : "PlayerObject");
		// actor is the FSM variable itself, for actions that take an FsmGameObject; user and
		// target wrap the same variables as owners.
		FsmGameObject actor = v.GetFsmGameObject(player ? "PlayerObject" : "EnemyObject"), effect = v.GetFsmGameObject("Effect");
		string p = player ? "P" : "E";
		fsm.AddState("Wait").Global("BATTLE_WAIT", "Wait");
		for (int n = 0; n < QteTypes; n++)
		{
			// Act runs each setter at once, so type and every other value is fixed as each state
			// is built.
			int type = n;
			// The player's QTE kind follows type % 3: type 4 gives 4 % 3 = 1, a rash QTE, and type
			// 5 gives a swipe. The enemy's uses ActionSpecialQTE, which can answer with
			// COUNTER_<t> for any of the eleven types.
			FsmStateAction qte = player
				? (FsmStateAction)Act<ActionQTE>(a => { a.gameObject = manager; a.targetfms = self; a.qtetype = type % 3 == 1 ? ActionQTE.QTETYPE.RASH : ActionQTE.QTETYPE.SWIPE; Qte(out a.successEventName, out a.failureEventName, out a.timelimit, out a.timescale); })
				: Act<ActionSpecialQTE>(a => { a.gameObject = manager; a.actorObject = target; a.targetfms = self; Qte(out a.successEventName, out a.failureEventName, out a.timelimit, out a.timescale); for (int t = 0; t < QteTypes; t++) a.specialEventName[t] = "COUNTER_" + t; });
			// The charge state sets the special's data, spawns effect 1, plays the special voice
			// and LINE, and calls SpChage at 0.8 s. Its FINISHED leads the enemy to ECheck<n>, and
			// the player to PFire<n> when type % 3 is 0, else to PQte<n>; for example, SP_7_p1
			// runs PCharge7 then PQte7. A failed QTE ends at Hit: effect 4, sound 32, a 0.3 s
			// white fade, SpFire, and SpDamage 1 on the target.
			fsm.AddState("Wait").On("SP_" + n + "_p" + (player ? 1 : 2), p + "Charge" + n)
				.AddState(p + "Charge" + n, Act<ChangeSpecialData>(a => { a.actorObject = actor; a.type = type; }), SpecialEffect(actor, type, CreateSpecialEffectObject.EffectType.Effect1, effect, v),
					Act<DbsCallVoice>(a => { a.gameObject = user; a.voicetype = DbsActorHeader.VoiceType.SeSpecial1; }), Effect(manager, PanelEffect.EffectType.LINE), Call(user, 0.8f, "SpChage"))
				.On("FINISHED", !player ? "ECheck" + n : type % 3 == 0 ? "PFire" + n : "PQte" + n)
				.AddState(p + "Qte" + n, qte, Act<GetBonePosition>(a => { a.actorObject = user; a.storeObject = v.GetFsmGameObject("Bone"); }))
				.On("QTE_OK", player ? "PStrong" + n : "EGuarded" + n).On("QTE_NG", player ? "PHit" + n : "EHit" + n)
				.AddState(p + "Hit" + n, SpecialEffect(actor, type, CreateSpecialEffectObject.EffectType.Effect4, effect, v),
					Act<DbsCallSe>(a => { a.seno = 32; }), Act<DbsSystemFade>(a => { a.gameObject = manager; a.fadetype = DbsSystemFade.FadeType.WHITE_IN; a.fadetime = 0.3f; a.endEvent = ""; }),
					Call(user, 0.1f, "SpFire"), Call(target, 0.4f, "SpDamage", (FsmFloat)1f)).On("FINISHED", "End");
			// SpDamage's factor marks each outcome. For the player, PStrong after a won QTE uses
			// 1.5, PHit 1, and PGuarded 0.5, while the AI's dodge goes to Avoided with no
			// SpDamage. For the enemy, ECheck asks CheckSpecial with all eleven types allowed. CAN
			// gives the special QTE and CANNOT a gesture QTE. Either success gives EGuarded with
			// factor 0.2, and a failure gives EHit with factor 1.
			if (player)
				// The beam: it starts and flies to the enemy.
				fsm.AddState("PFire" + n, SpecialEffect(actor, type, CreateSpecialEffectObject.EffectType.Effect2, effect, v), Act<KamehameControl>(a => { a.gameObject = effect; a.action = KamehameControl.ACTION.START; }),
						Act<KamehameControl>(a => { a.gameObject = effect; a.action = KamehameControl.ACTION.MOVETO; a.target = v.GetFsmGameObject("EnemyActor"); a.time = 0.3f; }),
						Call(user, 0.3f, "showSPecialName")).On("FINISHED", "PAi" + n)
					// The enemy's answer to the move, by its AI's QTE chances: a dodge, a guard, or the full blow.
					.AddState("PAi" + n, Act<CheckAI>(a => { a.gameObject = target; a.avoid = new FsmEvent("AVOID"); a.guard = new FsmEvent("GUARD"); a.nomal = new FsmEvent("NOMAL"); }))
					.On("AVOID", "Avoided").On("GUARD", "PGuarded" + n).On("NOMAL", "PHit" + n)
					.AddState("PStrong" + n, Effect(manager, PanelEffect.EffectType.NICE), Call(target, 0.4f, "SpDamage", (FsmFloat)1.5f)).On("FINISHED", "End")
					.AddState("PGuarded" + n, Call(target, 0.4f, "SpDamage", (FsmFloat)0.5f)).On("FINISHED", "End");
			else
				fsm.AddState("ECheck" + n, Act<CheckSpecial>(a => { a.gameObject = target; a.type = new FsmBool[QteTypes]; for (int t = 0; t < QteTypes; t++) a.type[t] = true; a.successEventName = new FsmEvent("CAN"); a.failureEventName = new FsmEvent("CANNOT"); }))
					.On("CAN", "EQte" + n).On("CANNOT", "EGestureQte" + n)
					.AddState("EGestureQte" + n, Act<ActionQTE>(a => { a.gameObject = manager; a.targetfms = self; a.qtetype = ActionQTE.QTETYPE.GESTURE; Qte(out a.successEventName, out a.failureEventName, out a.timelimit, out a.timescale); }))
					.On("QTE_OK", "EGuarded" + n).On("QTE_NG", "EHit" + n)
					.AddState("EGuarded" + n, Effect(manager, PanelEffect.EffectType.GOOD), Call(target, 0.4f, "SpDamage", (FsmFloat)0.2f)).On("FINISHED", "End");
			// EQte<n> is named again to add its eleven counter transitions; for the player's FSM
			// the loop condition is false from the start.
			for (int t = 0; t < QteTypes && !player; t++) fsm.AddState("EQte" + n).On("COUNTER_" + t, "Counter" + t);
		}
		// Counter<t> applies the player's special of type t through ChangeSpecialData and
		// UseKiSpecial, then deals SpDamage 1 to the enemy, the chain's user.
		for (int t = 0; t < QteTypes && !player; t++)
		{
			int type = t;
			// A counter: the player's special of that type strikes the enemy instead.
			fsm.AddState("Counter" + t, Act<ChangeSpecialData>(a => { a.actorObject = v.GetFsmGameObject("PlayerObject"); a.type = type; }), Act<UseKiSpecial>(a => { a.gameObject = target; a.usetype = type; }),
				Effect(manager, PanelEffect.EffectType.NICE), Call(user, 0.4f, "SpDamage", (FsmFloat)1f)).On("FINISHED", "End");
		}
		// Avoided shows MISS and the special's name. End clears the line effect and stops all
		// sounds before the distance check.
		fsm.AddState("Avoided", Effect(manager, PanelEffect.EffectType.MISS), Call(user, 0.4f, "showSPecialName")).On("FINISHED", "End")
			.AddState("End", Effect(manager, PanelEffect.EffectType.OFFLINE), Act<DbsStopSe>(a => { a.allstop = true; }),
				Act<CheckDistance>(a => { a.baseObject = Var(fsm, "EnemyActor"); a.targetObject = Var(fsm, "PlayerActor"); a.distance = 10; a.nearEvent = new FsmEvent("NEAR"); a.farEvent = new FsmEvent("FAR"); }))
			.On("NEAR", "EndNear").On("FAR", "EndFar")
			.AddState("EndNear", Call(manager, 0.5f, "SpecialEnd", (FsmString)"near"))
			.AddState("EndFar", Call(manager, 0.5f, "SpecialEnd", (FsmString)"far"));
		return fsm;
	}

	// A QTE's events and pace: a second and a half at half speed.
	static void Qte(out FsmString ok, out FsmString ng, out FsmFloat limit, out FsmFloat scale)
	{
		ok = "QTE_OK";
		ng = "QTE_NG";
		limit = 1.5f;
		scale = 0.5f;
	}

	static CreateSpecialEffectObject SpecialEffect(FsmGameObject actor, int type, CreateSpecialEffectObject.EffectType no, FsmGameObject store, FsmVariables v)
	{
		// Every special effect spawns at the SpawnPoint variable and is stored in the given
		// variable; the player's Effect variable is what PFire's KamehameControl actions then
		// drive.
		return Act<CreateSpecialEffectObject>(a => { a.actorObject = actor; a.type = type; a.effectno = no; a.spawnType = CreateSpecialEffectObject.SPAWNTYPE.SP_POS; a.spawnPoint = v.GetFsmGameObject("SpawnPoint"); a.storeObject = store; });
	}

	/// <summary>
	/// The owner resolves when the action runs, to whatever the named variable holds then.
	/// </summary>
	static FsmOwnerDefault Var(PlayMakerFSM fsm, string name) { return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = fsm.FsmVariables.GetFsmGameObject(name) }; }

	// An action as the editor makes it: its defaults, then the table's values.
	static T Act<T>(Action<T> set) where T : FsmStateAction, new()
	{
		T action = new T();
		action.Reset();
		set(action);
		return action;
	}

	/// <summary>
	/// Wraps an object that is already known when the graph is built.
	/// </summary>
	static FsmOwnerDefault Target(GameObject go) { return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = new FsmGameObject { Value = go } }; }

	// A callback by name after a delay, with one argument (int, string, float or bool), given or an
	// FSM variable's.
	static WaitSendMessage Call(FsmOwnerDefault target, FsmFloat seconds, string method, NamedVariable parameter = null)
	{
		// Only the parameter's matching typed slot is filled; the as casts leave the others null.
		// ParameterType is named by testing int, string and float in that order, with anything
		// else called bool, and with no parameter it is left as FunctionCall sets it. For example,
		// (FsmInt)0 fills IntParameter and sets int. The delay is an FsmFloat, so a named variable
		// such as ChargeTime is read when the action runs.
		FunctionCall call = new FunctionCall { FunctionName = method, IntParameter = parameter as FsmInt, StringParameter = parameter as FsmString, FloatParameter = parameter as FsmFloat, BoolParameter = parameter as FsmBool };
		if (parameter != null) call.ParameterType = parameter is FsmInt ? "int" : parameter is FsmString ? "string" : parameter is FsmFloat ? "float" : "bool";
		return Act<WaitSendMessage>(a => { a.gameObject = target; a.time = seconds; a.functionCall = call; });
	}

	/// <summary>
	/// Set and Add act on the given FsmInt itself, so every state holding ComboCount sees the
	/// change.
	/// </summary>
	static SetIntValue Set(FsmInt variable, int value) { return Act<SetIntValue>(a => { a.intVariable = variable; a.intValue = value; }); }
	static IntAdd Add(FsmInt variable, int n) { return Act<IntAdd>(a => { a.intVariable = variable; a.add = n; }); }

	static MoveObject Move(FsmOwnerDefault what, Transform to)
	{
		// addpos and addrotate are marked None, so no offset or turn is added to the target's
		// place.
		return Act<MoveObject>(a => { a.gameObject = what; a.targetTransform = new FsmGameObject { Value = to.gameObject }; a.addpos = new FsmVector3 { IsNone = true }; a.addrotate = new FsmVector3 { IsNone = true }; });
	}

	static PanelEffect Effect(FsmOwnerDefault manager, PanelEffect.EffectType type)
	{
		// Asks the manager object for a panel effect of the given type.
		return Act<PanelEffect>(a => { a.gameObject = manager; a.type = type; });
	}

	// A shown effect's prefab: it removes itself after two seconds.
	static GameObject Effect(string name)
	{
		GameObject prefab = Runtime.Prefab(name);
		prefab.AddComponent<DbsEffDestroySet>();
		return prefab;
	}

	// A shot: a charged one ("S-") counts as a charged ki blast where it hits.
	static GameObject Shot(string name)
	{
		// A name starting S- is typed kidanl. The Hit child is a 0.5 unit trigger box with a
		// Rigidbody, as Unity needs on one side for trigger events against the actors' trigger
		// colliders.
		GameObject shot = Runtime.Prefab(name);
		DdsEffFireBall ball = shot.AddComponent<DdsEffFireBall>();
		ball.translationSpeedZ = 40;
		ball.destroyTime = 2;
		if (name.StartsWith("S-")) ball.type = "kidanl";
		GameObject hit = Box(shot, "Hit", 0, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
		hit.AddComponent<Rigidbody>();
		ball.hitcol = hit.GetComponent<BoxCollider>();
		ball.hitcol.isTrigger = true;
		return shot;
	}

	static DbsGestureObject Gesture(GameObject go)
	{
		// A gesture display is three sprites under the object: Base, Arrow and Emblem.
		DbsGestureObject g = go.AddComponent<DbsGestureObject>();
		g.Base = Child(go, "Base").AddComponent<UISprite>();
		g.Arrow = Child(go, "Arrow").AddComponent<UISprite>();
		g.Emblem = Child(go, "Emblem").AddComponent<UISprite>();
		return g;
	}

	static GameObject Button(GameObject parent, string name, Vector3 at, GameObject target, string press, string release)
	{
		// Every button is a 2 by 2 UI-layer box; a null press or release name adds no message for
		// that trigger.
		GameObject button = Box(parent, name, UiLayer, at, new Vector3(2, 2, 0.1f));
		if (press != null) Message(button, target, press, UIButtonMessage.Trigger.OnPress);
		if (release != null) Message(button, target, release, UIButtonMessage.Trigger.OnRelease);
		return button;
	}

	static void Message(GameObject button, GameObject target, string function, UIButtonMessage.Trigger trigger)
	{
		UIButtonMessage m = button.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = function;
		m.trigger = trigger;
	}

	/// <summary>
	/// The path is taken under the UI's Anchor, such as BattleUiPanel/PlayerKi.
	/// </summary>
	static UISlider Slider(DbsBattleUi ui, string path) { return Child(ui.Anchor, path).AddComponent<UISlider>(); }

	static GameObject Box(GameObject parent, string name, int layer, Vector3 at, Vector3 size)
	{
		// Positions are local to the parent, so a box moves with it, as the enemy's tap zones do
		// with its base.
		GameObject go = Child(parent, name);
		go.layer = layer;
		go.transform.localPosition = at;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>
	/// Sets a world position, unlike Box's local one.
	/// </summary>
	static GameObject Place(GameObject go, Vector3 at) { go.transform.position = at; return go; }
}

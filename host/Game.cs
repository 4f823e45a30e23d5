// The start: builds the objects the game's first scene holds (as a table), registers the battle
// level, runs the frames and delivers the player's taps and drags.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Program fills these from its options, and Game.Start reads them once; Location, when given, must
/// hold at least two numbers, because only entries 0 and 1 are read.
/// </summary>
public class Settings
{
	public string DataFolder = "dbsp-data";
	/// <summary>
	/// DefaultServer runs for every new Settings, even when --server later replaces it; First
	/// throws when the assembly carries no ServerDir metadata.
	/// </summary>
	public string Server = DefaultServer();
	public int Seed = 1;
	public float[] Location;
	public string Level;

	static string DefaultServer()
	{
		string dir = typeof(Settings).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDir").Value;
		// GetFullPath resolves a relative folder against the working directory, and AbsoluteUri
		// turns it into a file URI with no trailing slash, which Start adds.
		return new Uri(Path.GetFullPath(dir)).AbsoluteUri;
	}
}

public static class Game
{
	/// <summary>
	/// The scene printed last; Step compares NowScene with it, and starting from SCENE_MAX makes
	/// the manager's first scene print.
	/// </summary>
	static DbsSceneMng.SCENE_MODE shownScene = DbsSceneMng.SCENE_MODE.SCENE_MAX;
	/// <summary>
	/// The point used as the middle of the screen, half of 1024 by 576, for presses on colliderless
	/// objects and as the start of every drag.
	/// </summary>
	static readonly Vector3 Centre = new Vector3(512, 288, 0);

	public static void Start(Settings settings)
	{
		Runtime.Reset();
		// Reset together with the runtime, so a second Start prints its first scene again.
		shownScene = DbsSceneMng.SCENE_MODE.SCENE_MAX;
		Directory.CreateDirectory(settings.DataFolder);
		Application.persistentDataPath = Path.GetFullPath(settings.DataFolder);
		UnityEngine.Random.seed = settings.Seed;
		if (settings.Location != null) Input.location.SetDevicePosition(settings.Location[0], settings.Location[1]);
		// A demo level replaces both game levels, and the server address is never used.
		if (settings.Level != null) { DemoLevels.Start(settings.Level); return; }
		string server = settings.Server.EndsWith("/") ? settings.Server : settings.Server + "/";
		// Registering only stores the builder, which captures the normalised server; LoadLevel(0)
		// below runs it.
		Runtime.RegisterLevel(0, "ProgressScene", () => BuildProgressScene(server));
		Runtime.RegisterLevel(1, "gamescene", Battle.Build);
		Application.LoadLevel(0);
	}

	// The first level: the persistent managers, the ProgressScene and Collection roots, the scene
	// scripts, the buttons' click scripts and the inspector fields the code dereferences.
	static void BuildProgressScene(string server)
	{
		GameObject common = Runtime.SceneObject("DbsCommonData");
		common.AddComponent<DbsCommonData>();
		common.AddComponent<DbsOnFlickChk>();
		Runtime.SceneObject("DbsFileLoadMng").AddComponent<DbsFileLoadMng>().ServerAddr = server;
		Runtime.SceneObject("DbsSmapMng").AddComponent<DbsSmapMng>();
		Runtime.SceneObject("DbsStoreMng").AddComponent<DbsStoreMng>();
		GameObject sound = Runtime.SceneObject("DbsSoundManager");
		DbsSoundManager soundMng = sound.AddComponent<DbsSoundManager>();
		// Code makes the effects under SeList (StopSE looks them up), so it is a plain object.
		soundMng.SeListObject = new GameObject("SeList");
		soundMng.SeListObject.transform.parent = sound.transform;
		// Seventeen named clips, System_0 to System_16, so the sound manager has a clip at each
		// system index from 0 to 16.
		soundMng.clipsSYSTEMSE = Enumerable.Range(0, 17).Select(i => new AudioClip { name = "System_" + i }).ToArray();

		GameObject progress = Runtime.SceneObject("ProgressScene");
		progress.AddComponent<DbsProgressScene>();
		GameObject panel = Child(progress, "ProgressCamera/ProgressAnchor/ProgressPanel");
		GameObject collection = Runtime.SceneObject("Collection");
		collection.AddComponent<DbsCollection>();
		GameObject anchor = Child(collection, "Collection2D/Camera/Anchor");

		GameObject sceneMng = Runtime.SceneObject("DbsSceneMng");
		DbsSceneMng sm = sceneMng.AddComponent<DbsSceneMng>();
		sm.startManager = "";
		sm.ProgressCamera = Child(progress, "ProgressCamera");
		sm.ProgressPanel = panel;
		sm.PanelLevel9Bg = Child(progress, "ProgressCamera/ProgressAnchor/PanelLevel9Bg");
		sm.Collection2DAnchor = anchor;
		sm.PanelCollection = Child(anchor, "PanelCollection");
		sm.Collection3D = Child(collection, "Collection3D");
		sm.StatusViewScene = Child(panel, "StatuViewScene");
		sm.WindowWhite = Child(sceneMng, "WindowWhite");
		sm.WindowBlack = Child(sceneMng, "WindowBlack");
		sm.WindowLoad = Hidden(Child(sceneMng, "WindowLoad"));
		sm.WindowLoad2 = Hidden(Child(sceneMng, "WindowLoad2"));
		sm.MessageWindow = Child(sceneMng, "MessageWindow");
		sm.MessageWindow.AddComponent<DbsMessageWindow>();
		// The message window itself stays active, but these parts start hidden.
		foreach (string part in new[] { "Window", "Loading", "WindowBlack" }) Hidden(Child(sm.MessageWindow, part));

		// Every scene under ProgressPanel starts hidden; DbsSceneMng shows the one it enters.
		foreach (string scene in new[] { "GarrirexScene", "TitleScene", "OptionScene", "StageSelectScene", "QuestScene",
			"StatusScene", "StatuViewScene", "ShopScene", "CollectionScene", "DragonRaderScene", "DbDiscoveryScene", "XenlonScene",
			"ResultScene", "MenuScene", "GetCollectionScene", "GetSenzScene", "SpecialSetScene", "GetCollectionSelectScene",
			"JalriviaScene", "EvlaVanScene" })
			Hidden(Child(panel, scene));

		// The scripts are added after their scenes are hidden, so they sit on inactive objects
		// until DbsSceneMng shows one.
		Child(panel, "GarrirexScene").AddComponent<DbsGarrirex>();
		Child(panel, "JalriviaScene").AddComponent<DbsJalrivia>();
		Child(panel, "EvlaVanScene").AddComponent<DbsEvlaVan>();
		Child(panel, "TitleScene").AddComponent<DbsTitle>();
		Child(panel, "TitleScene/StartButton").AddComponent<DbsTitleClick>();
		Child(panel, "DragonRaderScene").AddComponent<DbsDragonRader>();
		Child(panel, "GetSenzScene").AddComponent<DbsGetSenz>();
		// Both screens return to stage select when clicked.
		foreach (string scene in new[] { "DragonRaderScene", "GetSenzScene" })
			Child(panel, scene).AddComponent<DbsClickSceneChangeReq>().NextProgressNo = DbsSceneMng.SCENE_MODE.SCENE_STAGE;

		GameObject stageScene = Child(panel, "StageSelectScene");
		DbsStageSelect stageSelect = stageScene.AddComponent<DbsStageSelect>();
		stageSelect.StageMax = 0;
		stageSelect.Clip_Panel = Child(stageScene, "Panel");
		stageSelect.Prefab_Stage = Runtime.Prefab("StageButton");
		// The click script goes on the prefab, so each button that is later made from it carries
		// the script.
		stageSelect.Prefab_Stage.AddComponent<DbsStageClick>();
		// Only checks that these children exist: Child throws for a missing one, and the results
		// are discarded.
		Children(stageSelect.Prefab_Stage, "Background", "Icon", "Lock", "Clear", "StageName");
		for (int mode = 0; mode < 2; mode++)
		{
			// Mode 0 is the left arrow and 1 the right; both point at the same stage scene.
			DbsStageButtonChk arrow = Child(stageScene, mode == 0 ? "ScrollLeft" : "ScrollRight").AddComponent<DbsStageButtonChk>();
			arrow.Mode = mode;
			arrow.StageSelect = stageScene;
		}

		// Unlike the other scenes, the quest list sits under the collection anchor, not the
		// progress panel, and so needs its own hiding.
		GameObject questScene = Hidden(Child(anchor, "QuestScene"));
		DbsQuestSelect questSelect = questScene.AddComponent<DbsQuestSelect>();
		questSelect.Clip_Panel = Child(questScene, "Panel");
		questSelect.Prefab_Quest = Runtime.Prefab("QuestButton");
		questSelect.Prefab_Quest.AddComponent<DbsQuestClick>();
		Children(questSelect.Prefab_Quest, "Background", "Label", "Icon", "Clear");
		Child(questScene, "Scroll Bar").AddComponent<DbsQuestScroll>().QuestSelect = questScene;

		GameObject shopScene = Child(panel, "ShopScene");
		DbsShopSelect shopSelect = shopScene.AddComponent<DbsShopSelect>();
		shopSelect.Clip_Panel = Child(shopScene, "Panel");
		shopSelect.Prefab_Shop = Runtime.Prefab("ShopButton");
		shopSelect.Prefab_Shop.AddComponent<DbsShopClick>();
		Children(shopSelect.Prefab_Shop, "Background", "Label", "LabelNo", "Yen", "Sprite (DB_test__0000s_0014)",
			"Sprite (shop_exstage)", "Sprite (shop_carin)", "Sprite (shop_senzu)");
		Child(shopScene, "Scroll Bar").AddComponent<DbsShopScroll>().ShopSelect = shopScene;
		Child(shopScene, "Restore").AddComponent<DbsShopRestore>();

		// The menu bar and the shared Return button.
		foreach (var button in new[] {
			new { Name = "Shop", Scene = DbsSceneMng.SCENE_MODE.SCENE_SHOP },
			new { Name = "Status", Scene = DbsSceneMng.SCENE_MODE.SCENE_STATUS },
			new { Name = "Collection", Scene = DbsSceneMng.SCENE_MODE.SCENE_COLLECTION },
			new { Name = "BGM_SE", Scene = DbsSceneMng.SCENE_MODE.SCENE_OPTION },
			new { Name = "DragonRader", Scene = DbsSceneMng.SCENE_MODE.SCENE_DRAGONRADER } })
			Child(panel, "MenuScene/" + button.Name).AddComponent<DbsClickSceneChangeReq>().NextProgressNo = button.Scene;
		// The Return button is hidden at first; Specialflg 2 is set beside its stage target.
		DbsClickSceneChangeReq back = Hidden(Child(anchor, "MenuScene/Return")).AddComponent<DbsClickSceneChangeReq>();
		back.Specialflg = 2;
		back.NextProgressNo = DbsSceneMng.SCENE_MODE.SCENE_STAGE;
		Hidden(Child(anchor, "MenuScene/Help"));
		// Menus and Rewards run last, after every object they look up by path exists and is
		// hidden.
		Menus.Build(panel, anchor, collection);
		Rewards.Build(panel, anchor);
	}

	/// <summary>
	/// Transform.Find takes a slash path relative to parent and returns null when nothing matches,
	/// so a wrong path throws NullReferenceException here.
	/// </summary>
	internal static GameObject Child(GameObject parent, string path) { return parent.transform.Find(path).gameObject; }
	internal static void Children(GameObject parent, params string[] names) { foreach (string n in names) Child(parent, n); }
	/// <summary>
	/// Returns its argument so hiding can be chained onto Child.
	/// </summary>
	internal static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

	// One frame; a change of scene is printed as it happens.
	public static void Step()
	{
		Runtime.Step();
		DbsSceneMng sm = DbsSceneMng.GetInstance();
		// GetInstance can be null before the manager exists and in the demo levels, and then
		// nothing prints.
		if (sm != null && sm.NowScene != shownScene)
		{
			shownScene = sm.NowScene;
			Console.WriteLine("[scene] " + shownScene.ToString().Replace("SCENE_", ""));
		}
	}

	public static void Wait(float seconds)
	{
		// Frames are seconds divided by the frame step, rounded; with a step of 1/60, wait 0.1
		// runs 6 frames. A non-positive time runs none.
		for (int i = 0; i < Math.Round(seconds / Time.FrameStep); i++) Step();
	}

	// An object by path: the first segment is any active object's name, the rest its children;
	// "name#k" is the k-th active object of that name there (from 0).
	public static GameObject Find(string path)
	{
		// The first segment is matched against every active object at any depth under each root,
		// depth first; later segments match only direct children.
		Transform found = Resolve(Runtime.Roots.SelectMany(r => Active(r.transform)), path.Split('/'), 0);
		return found == null ? null : found.gameObject;
	}

	static Transform Resolve(IEnumerable<Transform> among, string[] parts, int i)
	{
		string[] name = parts[i].Split('#');
		IEnumerable<Transform> named = among.Where(c => c.name == name[0]);
		// "Button#1" skips the first active match and keeps the second; text after '#' that is not
		// a number throws FormatException.
		if (name.Length > 1) named = named.Skip(int.Parse(name[1])).Take(1);
		foreach (Transform t in named)
		{
			// If one match lacks the rest of the path, the loop goes on to the next one with the
			// same name, so a duplicate name does not hide a deeper match.
			Transform found = i == parts.Length - 1 ? t : Resolve(t.Cast<Transform>().Where(c => c.gameObject.activeInHierarchy), parts, i + 1);
			if (found != null) return found;
		}
		return null;
	}

	static IEnumerable<Transform> Active(Transform t)
	{
		// An inactive object cuts off its whole subtree, so nothing under it can be found.
		if (!t.gameObject.activeInHierarchy) return Enumerable.Empty<Transform>();
		return new[] { t }.Concat(t.Cast<Transform>().SelectMany(Active));
	}

	public static bool Press(string path)
	{
		GameObject target = Find(path);
		if (target == null) { Console.WriteLine("not shown: " + path); return false; }
		// The pointer is placed and held before OnPress is sent, so a handler that reads the mouse
		// sees the pressed point. A missing target runs no frame.
		Input.mousePosition = ScreenPoint(target);
		Input.mouseHeld = true;
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Step();
		return true;
	}

	// An object with a collider is pressed at its point on the screen, through the camera that
	// shows its layer; any other at the middle of the screen.
	static Vector3 ScreenPoint(GameObject target)
	{
		if (target.GetComponents<Collider>().Length == 0) return Centre;
		foreach (Camera c in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
			if ((c.cullingMask & (1 << target.layer)) != 0) return c.WorldToScreenPoint(target.transform.position);
		return Centre;
	}

	// NGUI sends OnPress(false), then OnClick to the object the pointer was released over.
	public static bool Release(string path)
	{
		GameObject target = Find(path);
		// The button is let go even when the target is missing, and that case still runs a frame,
		// so the pointer is never left held.
		Input.mouseHeld = false;
		if (target == null) { Console.WriteLine("not shown: " + path); Step(); return false; }
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Step();
		return true;
	}

	// A tap holds the pointer for a tenth of a second, as a finger does.
	public static bool Tap(string path)
	{
		// A failed press ends the tap at once, with no release.
		if (!Press(path)) return false;
		Wait(0.1f);
		return Release(path);
	}

	public static void Drag(float dx, float dy)
	{
		// Example: drag 100 0 holds the pointer at the centre for one frame, moves it 10 along x
		// on each of ten frames to x 612, then releases there on a twelfth.
		const int frames = 10;
		Input.mousePosition = Centre;
		Input.mouseHeld = true;
		Step();
		for (int i = 1; i <= frames; i++)
		{
			Input.mousePosition = Centre + new Vector3(dx * i / frames, dy * i / frames, 0);
			Step();
		}
		Input.mouseHeld = false;
		Step();
	}

	// A stroke: the pointer held through the screen points (x, y pairs), a step a frame.
	public static void Draw(IList<float> points)
	{
		// Each full x, y pair is one held frame; an odd last number is ignored, and an empty list
		// runs only the release frame.
		for (int i = 0; i + 1 < points.Count; i += 2)
		{
			Input.mousePosition = new Vector3(points[i], points[i + 1], 0);
			Input.mouseHeld = true;
			Step();
		}
		Input.mouseHeld = false;
		Step();
	}

	// The text form of the screen: the active objects with their label texts, sprite names,
	// slider values and sounds (clip, playing, volume), and a model's turn.
	public static string Show(string path)
	{
		StringBuilder text = new StringBuilder();
		// Roots are copied first, so the list is not changed while it is read. The GUI text is
		// added only when the whole screen is shown.
		if (path == null) foreach (GameObject root in Runtime.Roots.ToArray()) Describe(root, 0, text);
		else { GameObject go = Find(path); if (go != null) Describe(go, 0, text); }
		if (path == null) text.Append(GUI.shown);
		return text.ToString();
	}

	static void Describe(GameObject go, int depth, StringBuilder text)
	{
		if (!go.activeInHierarchy) return;
		text.Append(new string(' ', depth * 2)).Append(go.name);
		Vector3 at = go.transform.localPosition;
		// Coordinates are rounded to whole units; z is added only when nonzero, which always
		// follows an x, y pair because the vector is then nonzero.
		if (at != Vector3.zero) text.Append(" @").Append(at.x.ToString("0")).Append(',').Append(at.y.ToString("0"));
		if (at.z != 0) text.Append(',').Append(at.z.ToString("0"));
		Quaternion turn = go.transform.localRotation;
		// Reads the turn about y as 2·atan2(y, w) in degrees, wrapped into 0 to 360: 90 degrees
		// gives y = w ≈ 0.707 and 45 doubled, 90; -90 gives -90 + 360 = 270.
		if (turn.y != 0) text.Append(" turn=").Append(((360 + 2 * Math.Atan2(turn.y, turn.w) * 180 / Math.PI) % 360).ToString("0"));
		foreach (Component c in go.GetComponents<Component>())
		{
			// This test stands outside the chain below, so a faded label shows both its alpha and
			// its text; alpha at 1 is not printed.
			if (c is UIWidget && ((UIWidget)c).color.a < 1) text.Append(" alpha=").Append(((UIWidget)c).color.a.ToString("0.00"));
			if (c is UILabel) text.Append(" \"").Append(((UILabel)c).text).Append('"');
			else if (c is UISprite) text.Append(" [").Append(((UISprite)c).spriteName).Append(']');
			else if (c is UISlider) text.Append(" slider=").Append(((UISlider)c).sliderValue.ToString("0.00"));
			else if (c is UIScrollBar) text.Append(" scroll=").Append(((UIScrollBar)c).scrollValue.ToString("0.00"));
			else if (c is AudioSource) text.Append(" audio=").Append((object)((AudioSource)c).clip).Append(((AudioSource)c).isPlaying ? " playing" : "").Append(" vol=").Append(((AudioSource)c).volume.ToString("0.00"));
		}
		text.AppendLine();
		// Each child adds two spaces of indent; an inactive child prints nothing, and neither does
		// its subtree.
		foreach (Transform c in go.transform) Describe(c.gameObject, depth + 1, text);
	}
}

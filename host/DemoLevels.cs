// The levels outside the game's flow, which --level starts from: the gesture demo (GameDemo, index 0),
// its editor (TrainingDemo, index 1), both with Demos' strip, and the inventory example (Inventory);
// and the commands for their immediate-mode GUI and keys.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DemoLevels
{
	// The demo's templates: src/Resources/DemoGestures.txt; what it saves: DemoGestures.txt in the data folder.
	const string GestureFile = "DemoGestures";

	public static void Start(string level)
	{
		Register(0, "GameDemo", BuildGameDemo);
		Register(1, "TrainingDemo", BuildTrainingDemo);
		Register(2, "Inventory", BuildInventory);
		Application.LoadLevel(level);
	}

	static void Register(int index, string name, Action build)
	{
		Runtime.RegisterLevel(index, name, () => { Console.WriteLine("[level] " + name); build(); });
	}

	static void BuildGameDemo()
	{
		GameObject go = Runtime.SceneObject("GameDemo");
		GameDemo demo = go.AddComponent<GameDemo>();
		demo.GS = Gestures(go);
		foreach (string shape in new[] { "Circle", "Square", "LINE", "TWO_LINE", "TRIANGLE", "SQUARE", "V_LINE", "W_LINE" })
			typeof(GameDemo).GetField(shape).SetValue(demo, Runtime.Prefab(shape));
		demo.Spawn = Game.Child(go, "Spawn").transform;
		demo.Spawn.position = new Vector3(0, 2, 0);
		demo.ParticlePrefab = Runtime.Prefab("Particle");
		Stage();
	}

	static void BuildTrainingDemo()
	{
		GameObject go = Runtime.SceneObject("GestureSystem");
		Gestures(go);
		go.AddComponent<InGameEDITGestureSystem>().m_Particle = Runtime.Prefab("Particle");
		Stage();
	}

	static GestureSystem Gestures(GameObject go)
	{
		GestureSystem gs = go.AddComponent<GestureSystem>();
		gs.SaveFileName = GestureFile;
		return gs;
	}

	// The camera that MouseWorldPos looks through, a board its ray meets, and Demos' strip.
	static void Stage()
	{
		GameObject camera = Runtime.SceneObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		Runtime.SceneObject("Board").AddComponent<BoxCollider>().size = new Vector3(40, 24, 0);
		Runtime.SceneObject("Demos").AddComponent<Demos>();
	}

	// A database of five items; the character's equipment with EquipItems (ids 0, 2 and an unknown
	// 9), a stash's equipment, a slot for each kind in both, the random-item button and the hand.
	static void BuildInventory()
	{
		GameObject root = Runtime.SceneObject("Inventory");
		InvDatabase db = Game.Child(root, "Database").AddComponent<InvDatabase>();
		db.items.Add(Item("Sword", InvBaseItem.Slot.Weapon));
		db.items.Add(Item("Axe", InvBaseItem.Slot.Weapon));
		db.items.Add(Item("Buckler", InvBaseItem.Slot.Shield));
		db.items.Add(Item("Mail", InvBaseItem.Slot.Body));
		db.items.Add(Item("Robe", InvBaseItem.Slot.Body));
		GameObject character = Game.Child(root, "Character");
		InvEquipment equipment = character.AddComponent<InvEquipment>();
		character.AddComponent<EquipItems>().itemIDs = new[] { 0, 2, 9 };
		UILabel hand = Game.Child(root, "Hand").AddComponent<UILabel>();
		foreach (InvEquipment eq in new[] { equipment, Game.Child(root, "Stash").AddComponent<InvEquipment>() })
			foreach (InvBaseItem.Slot kind in Enum.GetValues(typeof(InvBaseItem.Slot)))
			{
				UIEquipmentSlot slot = Game.Child(eq.gameObject, kind.ToString()).AddComponent<UIEquipmentSlot>();
				slot.equipment = eq;
				slot.slot = kind;
				slot.label = slot.gameObject.AddComponent<UILabel>();
				slot.cursor = hand;
			}
		Game.Child(root, "RandomItem").AddComponent<EquipRandomItem>().equipment = equipment;
	}

	static InvBaseItem Item(string name, InvBaseItem.Slot slot) { return new InvBaseItem { name = name, slot = slot }; }

	// click <text>: the IMGUI button or text field whose text starts so ("text#k": the k-th); a
	// second frame draws what the click did.
	public static void Click(string text)
	{
		GUI.click = text;
		Game.Step();
		if (GUI.click != null) { Console.WriteLine("not shown: " + text); GUI.click = null; }
		Game.Step();
	}

	// type <text>: into the text field that was clicked.
	public static void Type(string text)
	{
		GUI.typed = text;
		Game.Step();
	}

	// hold <key> ...: the keys held from the next frame on (KeyCode names; Mouse2 is the middle
	// button), none for a bare "hold"; runs a frame. Answers the index of the last word read.
	public static int Hold(List<string> words, int i)
	{
		List<KeyCode> keys = new List<KeyCode>();
		KeyCode key;
		while (i + 1 < words.Count && Enum.TryParse(words[i + 1], out key)) { keys.Add(key); i++; }
		Input.keysHeld = keys.ToArray();
		Game.Step();
		return i;
	}
}

// The menu screens' objects: the status screen and the status view it shares with the result
// screen, the special-move set, the collection viewer and its 3D model, the option screen, and the
// 2D cameras that DbsScreenSizeSet fits to the screen.
using UnityEngine;

static class Menus
{
	public static void Build(GameObject panel, GameObject anchor, GameObject collection)
	{
		foreach (GameObject camera in new[] { panel.transform.parent.parent.gameObject, anchor.transform.parent.gameObject })
		{
			camera.AddComponent<Camera>().orthographic = true;
			camera.AddComponent<DbsScreenSizeSet>();
		}
		StatusView(panel);
		Model(anchor, collection);

		// Status: its two kill-card slots lead to the special-move set.
		GameObject status = Game.Child(panel, "StatusScene");
		status.AddComponent<DbsStatus>();
		for (int i = 0; i < 2; i++)
			Game.Child(status, "Kill/Button" + i).AddComponent<DbsClickSceneChangeReq>().NextProgressNo = DbsSceneMng.SCENE_MODE.SCENE_SPECIALSET;

		// Special-move set: the two slots, the six cards and the dragged copy, resting out of view.
		GameObject special = Game.Child(panel, "SpecialSetScene");
		special.AddComponent<DbsSpecialSet>();
		for (int i = 0; i < 2; i++) Card(special, "Kill/Button" + i, 0, i);
		for (int i = 0; i < 6; i++) Card(special, "KillSet/Hissatu/Button" + i, 1, i);
		Card(special, "GetButton", 2, 0).transform.localPosition = new Vector3(0, 0, 100);

		GameObject collectionScene = Game.Child(panel, "CollectionScene");
		DbsCollectionSelect select = collectionScene.AddComponent<DbsCollectionSelect>();
		select.Clip_Panel = Game.Child(collectionScene, "Panel");
		select.Prefab_Collection = Runtime.Prefab("CollectionButton");
		select.Prefab_Collection.AddComponent<DbsCollectionClick>();
		Game.Children(select.Prefab_Collection, "Background", "Label");
		Game.Child(collectionScene, "Scroll Bar").AddComponent<DbsCollectionScroll>().CollectionSelect = collectionScene;

		// Option: each slider carries the script that reads it, after the slider itself.
		GameObject option = Game.Child(panel, "OptionScene");
		option.AddComponent<DbsOption>();
		DbsBgmScroll bgm = Slider(option, "BgmScroll").AddComponent<DbsBgmScroll>();
		bgm.BgmScroll = bgm.gameObject;
		bgm.BgmOn = Game.Child(option, "BgmOn");
		DbsSeScroll se = Slider(option, "SeScroll").AddComponent<DbsSeScroll>();
		se.SeScroll = se.gameObject;
		se.SeOn = Game.Child(option, "SeOn");
	}

	// The status view (DbsSceneMng.StatusViewSeting): the four stats' up buttons, OK and redo.
	public static void StatusView(GameObject panel)
	{
		DbsStatusView view = Game.Child(panel, "StatuViewScene").AddComponent<DbsStatusView>();
		GameObject status = Game.Child(view.gameObject, "Status");
		GameObject[] up = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject button = Game.Child(status, "Status" + i + "/UpButton");
			button.AddComponent<DbsStatusUpClick>().No = i;
			up[i] = Game.Child(button, "Background");
		}
		view.Button0 = up[0];
		view.Button1 = up[1];
		view.Button2 = up[2];
		view.Button3 = up[3];
		view.ButtonOK = Game.Child(status, "ButtonOk/Background");
		view.ButtonNo = Game.Child(status, "ButtonNo/Background");
		Game.Child(status, "ButtonOk").AddComponent<DbsStatusNoClick>().mode = 0;
		Game.Child(status, "ButtonNo").AddComponent<DbsStatusNoClick>().mode = 1;
	}

	// A collection's text panel and its model on the pedestal, shown by the scenes that use them.
	// Collection3D starts shown: after a battle, state 41 finds it again by GameObject.Find.
	public static void Model(GameObject anchor, GameObject collection)
	{
		Game.Hidden(Game.Child(anchor, "PanelCollection")).AddComponent<DbsCollection2d>();
		Game.Child(collection, "Collection3D").AddComponent<DbsCollectionRoll>();
	}

	static GameObject Card(GameObject scene, string path, int mode, int no)
	{
		DbsSpecialSetSelect card = Game.Child(scene, path).AddComponent<DbsSpecialSetSelect>();
		card.SpecialSetScene = scene;
		card.KillChkMode = mode;
		card.KillNo = no;
		return card.gameObject;
	}

	static GameObject Slider(GameObject scene, string path)
	{
		GameObject slider = Game.Child(scene, path);
		slider.AddComponent<UISlider>();
		return slider;
	}
}

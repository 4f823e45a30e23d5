// The screens after a won battle: the result (its count-up on the shared status view), the
// collection reward, the ball discovery, Xenlon and the reward pick with its list and preview.
using UnityEngine;

static class Rewards
{
	public static void Build(GameObject panel, GameObject anchor)
	{
		Game.Child(panel, "ResultScene").AddComponent<DbsResult>();
		Game.Child(panel, "DbDiscoveryScene").AddComponent<DbsDiscovery>();
		Game.Child(panel, "XenlonScene").AddComponent<DbsXenlon>();
		GameObject get = Game.Child(panel, "GetCollectionScene");
		get.AddComponent<DbsGetCollection>();
		get.AddComponent<DbsClickSceneChangeReq>().NextProgressNo = DbsSceneMng.SCENE_MODE.SCENE_STAGE;

		// The reward pick: a button per candidate, the preview panel, and OK, which goes on.
		GameObject pick = Game.Child(panel, "GetCollectionSelectScene");
		DbsSelectCollectionSelect select = pick.AddComponent<DbsSelectCollectionSelect>();
		select.Clip_Panel = Game.Child(pick, "Panel");
		select.PanelCollectionSelect = Game.Hidden(Game.Child(anchor, "PanelCollectionSelect"));
		select.Prefab_Collection = Runtime.Prefab("CollectionSelectButton");
		select.Prefab_Collection.AddComponent<DbsSelectCollectionClick>();
		Game.Children(select.Prefab_Collection, "icon", "Background");
		Game.Child(pick, "Scroll Bar").AddComponent<DbsSelectCollectionScroll>().SelectCollectionSelect = pick;
		GameObject ok = Game.Child(pick, "Button");
		ok.AddComponent<DbsSelectCollectionOk>();
		ok.AddComponent<DbsClickSceneChangeReq>().NextProgressNo = DbsSceneMng.SCENE_MODE.SCENE_STAGE;
	}
}

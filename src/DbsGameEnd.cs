using UnityEngine;

/// <summary>
/// The end of a battle: after the ending's graph, a win or a loss asks the scene manager for the
/// way back to the menus; its state 40 does the bookkeeping (battlestate 1 is a win).
/// </summary>
public class DbsGameEnd : MonoBehaviour {

	public void WinGames() {
		DbsCommonData.GetInstance().battlestate = 1;
		DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_RESULT);
	}

	public void EndGames() {
		DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_STAGE);
	}
}

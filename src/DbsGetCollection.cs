using UnityEngine;

/// <summary>
/// The collection reward screen (GetCollectionScene): shows the won collection
/// (SelectCollectionGet) as its model, which DbsCollectionRoll spins in this scene. A tap goes on to
/// stage select, which state 50 turns into the discovery, Xenlon or the result.
/// </summary>
public class DbsGetCollection : MonoBehaviour {

	public void InitScene() {
		DbsSceneMng Sm = DbsSceneMng.GetInstance();
		Sm.Collection3D.SetActiveRecursively(true);
		Sm.Collection3D.GetComponent<DbsCollectionRoll>().SetChar(DbsCommonData.GetInstance().SelectCollectionGet);
		Sm.FadeInSet(5);
	}

	public void FreeScene() {
		DbsSceneMng Sm = DbsSceneMng.GetInstance();
		Sm.Collection3D.GetComponent<DbsCollectionRoll>().FreeChar();
		Sm.Collection3D.SetActiveRecursively(false);
	}
}

using UnityEngine;

/// <summary>
/// The collection reward screen (GetCollectionScene): shows the won collection
/// (SelectCollectionGet) as its model, which DbsCollectionRoll spins in this scene. A tap goes on to
/// stage select, which state 50 turns into the discovery, Xenlon or the result. The won collection's
/// card is counted here, as DbsCommonData.DebugInit counts the owned ones at start.
/// </summary>
public class DbsGetCollection : MonoBehaviour {

	public void InitScene() {
		DbsSceneMng Sm = DbsSceneMng.GetInstance();
		Sm.Collection3D.SetActiveRecursively(true);
		Sm.Collection3D.GetComponent<DbsCollectionRoll>().SetChar(DbsCommonData.GetInstance().SelectCollectionGet);
		CountKillCard(DbsCommonData.GetInstance().SelectCollectionGet);
		Sm.FadeInSet(5);
	}

	public void FreeScene() {
		DbsSceneMng Sm = DbsSceneMng.GetInstance();
		Sm.Collection3D.GetComponent<DbsCollectionRoll>().FreeChar();
		Sm.Collection3D.SetActiveRecursively(false);
	}

	/// A collection taken in play raises its card's level by one, capped at 10 (DbsCommonData.DebugInit).
	public static void CountKillCard(int no) {
		DbsCommonData d = DbsCommonData.GetInstance();
		int type = d.CollectionData[no].GetSpecial;
		if(type < 6 && d.KillCardGetFlg[type] < 10){
			d.KillCardGetFlg[type]++;
		}
	}
}

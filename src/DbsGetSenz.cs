using UnityEngine;

/// <summary>
/// The daily senzu screen (GetSenzScene): shows the senzu count after the gift; a tap goes on to
/// stage select (a DbsClickSceneChangeReq on the scene).
/// </summary>
public class DbsGetSenz : MonoBehaviour {

	public void InitScene() {
		GameObject Child = transform.FindChild("SenzLabel").gameObject;
		UILabel lb = Child.GetComponent<UILabel>();
		lb.text = ""+DbsCommonData.GetInstance().SenzCount;
		DbsSceneMng.GetInstance().FadeInSet(5);
	}

	public void FreeScene() {
	}
}

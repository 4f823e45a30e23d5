/*
 * A click loads the scene named gamescene in place of the current one.
 */
using UnityEngine;

public class DbsTestEnd : MonoBehaviour {

	void OnClick()
	{
		Application.LoadLevel( "gamescene") ;
	}
}

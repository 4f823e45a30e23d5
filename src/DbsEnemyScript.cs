/*
 * Enemy component whose AttackA messages its target object; a target with no HitCkAttackA receiver
 * raises no error.
 */
using UnityEngine;

public class DbsEnemyScript : MonoBehaviour {
	public GameObject targetObj;

	// Use this for initialization
	void Start () {
	
	}
	
	private void HitHead(){
		
	}
	
	private void AttackA(){
		targetObj.SendMessage("HitCkAttackA", SendMessageOptions.DontRequireReceiver);
	}
}

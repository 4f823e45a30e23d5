/*
 * Player component that turns incoming messages into events on the PlayMakerFSM found on its own
 * object: HitCkAttackA fires DamageA, and PushButton fires DummyAttack.
 */
using UnityEngine;

public class DbsPlayerScript : MonoBehaviour {
	public GameObject targetObj;
	public PlayMakerFSM ActPfsm;
	
	void HitCkAttackA(){
		PlayMakerFSM pfsm = gameObject.GetComponent<PlayMakerFSM>();
		pfsm.Fsm.Event("DamageA");
	}
	
	void PushButton(){
		PlayMakerFSM pfsm = gameObject.GetComponent<PlayMakerFSM>();
		pfsm.Fsm.Event("DummyAttack");
	}
}

/*
 * Holds a PlayMaker FSM target and event; NextState sends that event by name to the target's FSM,
 * then destroys this panel.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class DbsTutorialPanelScript : MonoBehaviour {

	public	GameObject		eventTarget;
	public	FsmEvent		sendEvent;
	public	UIButtonMessage	nextButton;

	public	void	setData(GameObject target,FsmEvent ev){
		eventTarget	= target;
		sendEvent	= ev;
	}

	private	void	NextState(){
		PlayMakerFSM script	= eventTarget.GetComponent<PlayMakerFSM>();
		script.SendEvent(sendEvent.Name);
		Destroy(this.gameObject);
	}
}

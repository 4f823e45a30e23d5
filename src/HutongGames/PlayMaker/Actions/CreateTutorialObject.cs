/*
 * Instantiates the tutorialObject prefab and parents it under the battle UI's tutorial anchor with
 * unit scale. It then hands the panel script the object and event to report back to. Nothing is
 * created when the prefab is null.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class CreateTutorialObject :FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(DbsTutorialPanelScript))]
		public FsmGameObject tutorialObject;
		public FsmOwnerDefault eventTarget;
		public FsmEvent sendEvent;
		
		public override void Reset()
		{
			tutorialObject = null;
			eventTarget = null;
			sendEvent = null;
		}
		
		public override void OnEnter()
		{
			DoAction();
			Finish();
		}
		
		void DoAction()
		{
			var go =  tutorialObject.Value;

			if (go == null)
				return;

			var obj = Object.Instantiate(tutorialObject.Value, Vector3.zero, Quaternion.Euler(Vector3.up)) as GameObject;

			obj.transform.parent = DbsBattleUi.GetInstance().tutorialAnchor.gameObject.transform;
			// Assigning parent keeps world scale, so local scale is reset afterwards to keep the
			// anchor's scale from leaking into the local value.
			obj.transform.localScale = Vector3.one;

			var parent = Fsm.GetOwnerDefaultTarget(eventTarget);
			var panel = obj.GetComponent<DbsTutorialPanelScript>();

			panel.setData(parent, sendEvent);
		}
	}
}

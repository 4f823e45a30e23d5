/*
 * Entering the state makes the actor's DbsActorController change its special data by the given
 * type, then finishes at once; without that component nothing changes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Zalledex.dbsp;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class ChangeSpecialData : FsmStateAction
	{
		[CheckForComponent( typeof( DbsActorController ) )]
		[Tooltip("DbsActorController have a special Prefab.")]
		[RequiredField]
		public FsmGameObject actorObject;

		public FsmInt type;
		
		
		public override void OnEnter()
		{
			
			var theObject = actorObject.Value;
			DbsActorController acc = theObject.GetComponent<DbsActorController>();
			
			if(acc != null){
				acc.changeSpecialDataType(type.Value);
				
			}
			Finish();
		}

		
	}
}

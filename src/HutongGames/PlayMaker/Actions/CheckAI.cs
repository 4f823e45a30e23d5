/*
 * Chooses an AI reaction from the actor's DbsAIData percentages, trying counter shoot, counter
 * attack, avoid, guard and general in that order with a fresh roll each time. The first step that
 * passes sends its event; if none passes, nomal is sent. The action finishes in every branch.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Zalledex.dbsp;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	//	アクターのAIパラメータを参照して、アクションが取れるかチェック
	public class CheckAI : FsmStateAction
	{
		
		[CheckForComponent( typeof( DbsActorController ) )]
		[Tooltip("Game Object to Special ")]
		[RequiredField]
		public FsmOwnerDefault gameObject;
		
		[Tooltip("The name of the Event to call.")]
		public FsmEvent counter_shoot;
		public FsmEvent counter_attack;
		public FsmEvent avoid;
		public FsmEvent guard;
		public FsmEvent general;
		
		public FsmEvent nomal;
		
		
		
		public override void Reset()
		{
			counter_shoot  = null;
			counter_attack = null;
			avoid          = null;
			guard          = null;
			general        = null;
			nomal          = null;

		}
		
		public override void OnEnter()
        {
		
			var theObject = Fsm.GetOwnerDefaultTarget(gameObject);
			DbsActorController mutsuki = theObject.GetComponent<DbsActorController>();
			DbsAIData ai = mutsuki.getAIData();
			
			Debug.Log("** ai.qte_counter_shoot:"+ ai.qte_counter_shoot);
			
			//	カウンター撃ち
			int ok = UnityEngine.Random.Range(0,100);
			
			// Later steps are only reached when earlier ones fail, so with shoot 50 and attack 50,
			// attack is chosen 25% of the time; a null event just skips its step.
			if((counter_shoot != null) && (ok < ai.qte_counter_shoot)){
				
				Fsm.Event( counter_shoot);
				Finish();
				
			//	カウンター格闘
			}else {
				
				ok = UnityEngine.Random.Range(0,100);
				
				if((counter_attack != null) && (ok < ai.qte_counter_attack)){
					Fsm.Event( counter_attack);
					Finish();
				
				}else {
				//	回避
					ok = UnityEngine.Random.Range(0,100);
					if((avoid != null) && (ok < ai.qte_avoid)){
					
						Fsm.Event( avoid);
						Finish();
					//	ガード
					}else {
						ok = UnityEngine.Random.Range(0,100);
						if((guard != null) && (ok < ai.qte_guard)){
					
							Fsm.Event( guard);
							Finish();
						
						//	全部ダメだった場合一般人化
						}else {
							
							ok = UnityEngine.Random.Range(0,100);
							if((general != null) && (ok < ai.qte_general)){
					
								Fsm.Event( general);
								Finish();
							
							//	全部ダメだった場合ダメージ化
							}else {
							
								Fsm.Event( nomal);
								Finish();
							
							}
						}	
					}		
				}
			}
			

		}
		
	}
}

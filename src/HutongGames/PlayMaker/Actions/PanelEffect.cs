/*
 * Triggers a battle-panel effect by sending a fixed string key for the chosen EffectType to the
 * target's DbsBattleManager.StartEventEffect. An unset field or a target without the manager ends
 * the action with no effect. On success it finishes straight after starting the effect.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class PanelEffect : FsmStateAction
	{
		/// <summary>
		/// Most names pass through unchanged, but EMPTYENERGY, LINE and OFFLINE send ENERGYEMPTY,
		/// EFFECTLINE and OFFEFFECTLINE, so for those three the enum name and the manager key
		/// differ.
		/// </summary>
		public enum EffectType
		{
			READY,
			FIGHT,
			CLEAR,
			LOSE,
			SUCCESS,
			FAIL,
			TIMEUP,
			EMPTYENERGY,
			COMBOINDICAT,
			ESCAPEINDICAT,
			JUSTESCAPEINDICAT,
			OFFINDICAT,

			LINE,
			OFFLINE,
			
			NICE,
			GOOD,
			MISS,
		}
		
		[RequiredField]
		[CheckForComponent(typeof(DbsBattleManager))]
		[Tooltip("Game Object to Effect Method")]
		public FsmOwnerDefault gameObject;
		public EffectType type;
		
		
		public override void OnEnter()
		{
			// This tests the FsmOwnerDefault field itself, not whether it resolves to an object.
			if (gameObject == null)
			{
				Finish();
				return;
			}
			
			var go = Fsm.GetOwnerDefaultTarget(gameObject);

			var mgr = go.GetComponent<DbsBattleManager>();

			// A target without a DbsBattleManager finishes quietly instead of throwing.
			if (mgr == null)
			{
				Finish();
				return;
			}
			
			// Each branch sends one fixed key, and a new enum member needs its own branch here or
			// it finishes with no effect.
			if (type == EffectType.READY)
			{
				mgr.StartEventEffect("READY");
			}

			else if (type == EffectType.FIGHT)
			{
				mgr.StartEventEffect("FIGHT");
			}

			else if (type == EffectType.CLEAR)
			{
				mgr.StartEventEffect("CLEAR");
			}

			else if (type == EffectType.LOSE)
			{
				mgr.StartEventEffect("LOSE");
			}

			else if (type == EffectType.SUCCESS)
			{
				mgr.StartEventEffect("SUCCESS");
			}
			else if (type == EffectType.FAIL)
			{
				mgr.StartEventEffect("FAIL");
			}

			else if (type == EffectType.TIMEUP)
			{
				mgr.StartEventEffect("TIMEUP");
			}
			else if (type == EffectType.EMPTYENERGY)
			{
				mgr.StartEventEffect("ENERGYEMPTY");
			}

			else if (type == EffectType.COMBOINDICAT)
			{
				mgr.StartEventEffect("COMBOINDICAT");
			}
			else if (type == EffectType.ESCAPEINDICAT)
			{
				mgr.StartEventEffect("ESCAPEINDICAT");
			}
			else if (type == EffectType.JUSTESCAPEINDICAT)
			{
				mgr.StartEventEffect("JUSTESCAPEINDICAT");
			}
			else if (type == EffectType.OFFINDICAT)
			{
				mgr.StartEventEffect("OFFINDICAT");
			}
			else if (type == EffectType.LINE)
			{
				mgr.StartEventEffect("EFFECTLINE");
			}
			else if (type == EffectType.OFFLINE)
			{
				mgr.StartEventEffect("OFFEFFECTLINE");
			}

			else if (type == EffectType.NICE)
			{
				mgr.StartEventEffect("NICE");
			}
			
			else if (type == EffectType.GOOD)
			{
				mgr.StartEventEffect("GOOD");
			}

			else if (type == EffectType.MISS)
			{
				mgr.StartEventEffect("MISS");
			}
			
			
			Finish();

		}
	}
}

/*
 * Spawns one effect prefab for an actor when the state is entered. OnEnter finds the actor's
 * DbsActorController and, if asked, points spawnPoint at the actor's right hand, left hand or
 * face. It then works out a world position and an Euler rotation. The effect type chooses which
 * field of the actor's data gives the effect ID. That ID is resolved through DbsCommonData and
 * instantiated, and any DdsEffFireBall under the new object is stopped at once. The action
 * finishes during OnEnter.
 */
using HutongGames.PlayMaker;
using Zalledex.dbsp;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class CreateActorEffectObject :FsmStateAction
	{
		/// <summary>
		/// POS leaves spawnPoint as set in the editor, which may be empty; the other three
		/// overwrite spawnPoint with the matching bone of the actor.
		/// </summary>
		public enum SPAWNTYPE
		{
			POS,
			RIGHTHAND,
			LEFTHAND,
			FACE,
		}

		[RequiredField]
		[CheckForComponent(typeof(DbsActorController))]
		[Tooltip("DbsActorController have a special Prefab.")]
		public FsmOwnerDefault actorObject;
		/// <summary>
		/// Picks which actordata field supplies the effect ID; a type with no branch in OnEnter
		/// leaves the ID at -1, and then nothing is spawned.
		/// </summary>
		public DbsActorHeader.ActorEffectType effecttype;
		[Tooltip("Optional Spawn Point.")]
		public SPAWNTYPE spawnType;
		public FsmGameObject spawnPoint;

		[Tooltip("Position. If a Spawn Point is defined, this is used as a local offset from the Spawn Point position.")]
		public FsmVector3 position;
		
		[Tooltip("Rotation. NOTE: Overrides the rotation of the Spawn Point.")]
		public FsmVector3 rotation;

		[Tooltip("Optionally store the created object.")]
		[UIHint(UIHint.Variable)]
		public FsmGameObject storeObject;

		
		public override void Reset()
		{
			actorObject = null;
			spawnPoint = null;
			// With UseVariable set and no variable bound, the vector reports IsNone, so by default
			// neither an offset nor a rotation override is applied.
			position = new FsmVector3 { UseVariable = true };
			rotation = new FsmVector3 { UseVariable = true };
			spawnType = SPAWNTYPE.POS;
			storeObject = null;
		}
		
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(actorObject);
			
			if (go != null)
			{
				GameObject effprefab = null;
				int effno = -1;
				Vector3 pos = Vector3.zero;
				// Used when nothing else sets the rotation; as Euler degrees (0,1,0) is a
				// one-degree turn about Y.
				Vector3 rot = Vector3.up;

				var actor = go.GetComponent<DbsActorController>();
				
				if (spawnType == SPAWNTYPE.RIGHTHAND)
				{
					// This writes the bone into the spawnPoint variable itself, so it stays set
					// after the action ends and other actions reading that variable see it.
					spawnPoint.Value = actor.Righthand.gameObject;
				}
				else if (spawnType == SPAWNTYPE.LEFTHAND)
				{
					spawnPoint.Value = actor.Lefthand.gameObject;
				}
				else if (spawnType == SPAWNTYPE.FACE)
				{
					spawnPoint.Value = actor.Face.gameObject;
				}

				// With an anchor, position is an offset added to the anchor's world position, e.g.
				// anchor (1,2,0) plus (0,0.5,0) spawns at (1,2.5,0), and a given rotation replaces
				// the anchor's; without an anchor both are absolute.
				if (spawnPoint.Value != null)
				{
					pos = spawnPoint.Value.transform.position;
					
					if (!position.IsNone) pos += position.Value;
					
					rot = !rotation.IsNone ? rotation.Value : spawnPoint.Value.transform.eulerAngles;
				}
				else
				{
					if (!position.IsNone) pos = position.Value;
					if (!rotation.IsNone) rot = rotation.Value;
				}

				if (effecttype == DbsActorHeader.ActorEffectType.kidan)
				{
					effno = actor.actordata.KidanType;
				}
				
				else if (effecttype == DbsActorHeader.ActorEffectType.chargekidan)
				{
					effno = actor.actordata.ChargeKidanType;
				}
				
				else if (effecttype == DbsActorHeader.ActorEffectType.burst_in)
				{
					effno = actor.actordata.BurstColor;
				}
				
				else if (effecttype == DbsActorHeader.ActorEffectType.burst_loop)
				{
					effno = actor.actordata.BurstLooptColor;
				}
				
				else if (effecttype == DbsActorHeader.ActorEffectType.burst_out)
				{
					effno = actor.actordata.BurstEndColor;
				}
				
				else if (effecttype == DbsActorHeader.ActorEffectType.aura)
				{
					effno = actor.actordata.OoraColor;
				}
				
				else if (effecttype == DbsActorHeader.ActorEffectType.kidame)
				{
					effno = actor.actordata.StoreColor;
				}
				else if (effecttype == DbsActorHeader.ActorEffectType.kidame_end)
				{
					// kidame_end takes the ID just after StoreColor, e.g. StoreColor 40 gives
					// effect 41.
					effno = actor.actordata.StoreColor+1;
				}

				else if (effecttype == DbsActorHeader.ActorEffectType.chargekidaneffect)
				{
					effno = actor.actordata.ChargeKidanEffect;
				}

				// -1 means no effect type matched, so nothing is created and storeObject keeps its
				// previous value.
				if (effno != -1)
				{
					effprefab = Object.Instantiate(DbsCommonData.GetInstance().getEffectDataFromID(effno), pos, Quaternion.Euler(rot)) as GameObject;
					storeObject.Value = effprefab;

					var ball = effprefab.GetComponentInChildren<DdsEffFireBall>();
					if(ball != null)
						ball.Stop();
					
				}
			}
			
			Finish();

		}
	}
}

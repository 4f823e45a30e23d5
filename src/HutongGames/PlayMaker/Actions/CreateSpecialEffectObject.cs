/*
 * Spawns one effect that belongs to an actor's equipped special move. OnEnter checks the special
 * in slot 0, then slot 1 if slot 0 did not match, and uses the first whose QteType equals type.
 * effectno picks one of that special's four effect IDs. The spawn point and offsets work as in
 * CreateActorEffectObject, plus an SP_POS mode where the special's EffectBoon chooses hand or
 * face. The effect is instantiated through DbsCommonData, any DdsEffFireBall under it is stopped,
 * and the new object goes to storeObject.
 */
using HutongGames.PlayMaker;
using Zalledex.dbsp;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class CreateSpecialEffectObject :FsmStateAction
	{
		public enum SPAWNTYPE
		{
			POS,
			RIGHTHAND,
			LEFTHAND,
			FACE,
			SP_POS
		}

		public enum EffectType
		{
			Effect1,
			Effect2,
			Effect3,
			Effect4,
		}
		
		[RequiredField]
		[CheckForComponent(typeof(DbsActorController))]
		[Tooltip("DbsActorController have a special Prefab.")]
		public FsmGameObject actorObject;
		/// <summary>
		/// Compared with each special's QteType to decide which equipped special supplies the
		/// effect.
		/// </summary>
		public FsmInt type;
		public EffectType effectno;
		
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
			position = new FsmVector3 { UseVariable = true };
			rotation = new FsmVector3 { UseVariable = true };
			spawnType = SPAWNTYPE.POS;
			storeObject = null;
		}
		
		public override void OnEnter()
		{
			var go = actorObject.Value;
			
			if (go != null)
			{
				GameObject effprefab = null;
				int effno = -1;

				// Set only when slot 0 matches, so slot 1 is read only as a fallback.
				bool gettype = false;

				var actor = go.GetComponent<DbsActorController>();
				Vector3 pos = Vector3.zero;
				Vector3 rot = Vector3.up;

				DbsSpecialData spdata = null;
				int speno = -1;
				speno = actor.getSpecial(0);
				// 0xff marks an empty slot, so getSpecialData is never called for it.
				if (speno != 0xff)
				{
					spdata = DbsCommonData.GetInstance().getSpecialData(speno);
					if (spdata.QteType == type.Value)
					{
						if (effectno == EffectType.Effect1)
							effno = spdata.SpecialEffect1;
						if (effectno == EffectType.Effect2)
							effno = spdata.SpecialEffect2;
						if(effectno == EffectType.Effect3)
							effno = spdata.SpecialEffect3;
						if(effectno == EffectType.Effect4)
							effno = spdata.SpecialEffect4;
						
						gettype = true;
					}
				}

				// Example: slot 0 has QteType 2, slot 1 has QteType 3, and type is 3; slot 0 is
				// read but rejected, and slot 1 supplies the ID.
				if(!gettype)
				{
					speno = actor.getSpecial(1);
					if (speno != 0xff)
					{
						spdata = DbsCommonData.GetInstance().getSpecialData(speno);

						if (spdata.QteType == type.Value)
						{
							if (effectno == EffectType.Effect1)
								effno = spdata.SpecialEffect1;
							if (effectno == EffectType.Effect2)
								effno = spdata.SpecialEffect2;
							if(effectno == EffectType.Effect3)
								effno = spdata.SpecialEffect3;
							if(effectno == EffectType.Effect4)
								effno = spdata.SpecialEffect4;
						}		
					}
				}

				Debug.Log("CreateSpecialEffectObject = " + effno);
				Debug.Log("spawnType = " + spawnType);
				// When no special matched, effno is still -1 and nothing is spawned.
				if (effno == -1) { Finish(); return; }
				
				if (spawnType == SPAWNTYPE.RIGHTHAND)
				{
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

				else  if (spawnType == SPAWNTYPE.SP_POS)
				{
					// EffectBoon values 0, 1 and 2 map to right hand, left hand and face; any
					// other value leaves spawnPoint as it was.
					if (spdata != null)
					{
						Debug.Log("spdata = " + spdata.EffectBoon);
						if (spdata.EffectBoon == 0)
						{
							spawnPoint.Value = actor.Righthand.gameObject;
						}
						else if (spdata.EffectBoon == 1)
						{
							spawnPoint.Value = actor.Lefthand.gameObject;
						}
						else if (spdata.EffectBoon == 2)
						{
							spawnPoint.Value = actor.Face.gameObject;
						}
					}
				}
			
				// Position is an offset from the anchor when one is set and absolute otherwise; a
				// given rotation overrides in both cases.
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

				// The early return above guarantees that effno holds a real ID here.
				effprefab = Object.Instantiate(DbsCommonData.GetInstance().getEffectDataFromID(effno), pos, Quaternion.Euler(rot)) as GameObject;

				var ball = effprefab.GetComponentInChildren<DdsEffFireBall>();
				if(ball != null)
					ball.Stop();
				storeObject.Value = effprefab;
					
				
			}
			
			Finish();

		}
	}
	

}

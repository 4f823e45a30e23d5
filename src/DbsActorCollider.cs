/*
 * Decides what happens when an opposing projectile reaches this actor. Checks run in priority
 * order: NPC auto-repel, then repel, avoid and guard, which are asked of actorcontroller, and
 * otherwise a plain hit. Repels send the projectile back at the opponent, avoiding only turns off
 * its homing, and guard and hit both destroy it and report it through an "Attacked" message.
 */
using UnityEngine;

public class DbsActorCollider : MonoBehaviour
{
	public DbsBattleManager		battlemanager;
	public DbsActorController	actorcontroller;

	public GameObject			kidanhiteffect;
	public GameObject			kidanrepel;
	public GameObject			repelhandright;
	public GameObject			repelhandleft;



	void OnTriggerEnter( Collider other )
	{
		GameObject	go;

		// Colliders tagged with this actor's own player name are skipped, so its own shots pass
		// through.
		if ( other.CompareTag(actorcontroller.playername) == false ){

			DdsEffFireBall	script;

			// Every other trigger is treated as a projectile. Its parent must exist and hold a
			// DdsEffFireBall among its children, or the calls below throw.
			script				= other.transform.parent.gameObject.GetComponentInChildren<DdsEffFireBall>();

			// Only the NPC path also registers the projectile's hit collider as a miss for this
			// player before retargeting.
			if( actorcontroller.npcflg && actorcontroller.checkAutoGuard("repel") ){

				go					= GameObject.Instantiate( kidanrepel ) as GameObject;
				go.transform.position = other.gameObject.transform.position;
				
				Destroy( go, 1f );

				battlemanager.setMissCollider( script.hitcol, actorcontroller.playername );
				script.setTarget( actorcontroller.targetActorCont.mytargetObject.transform, actorcontroller.playername );

				DbsSoundManager.GetInstance().PlaySE( 40,1f,false,1f );
				

			}else if( actorcontroller.ckRepel() ){
				
				go					= GameObject.Instantiate( kidanrepel ) as GameObject;
				go.transform.position = other.gameObject.transform.position;
				
				Destroy( go, 1f );


				if( actorcontroller.isRepelRight() ){
					go					= GameObject.Instantiate( repelhandright ) as GameObject;
					go.transform.position = other.gameObject.transform.position;
				}else{
					go					= GameObject.Instantiate( repelhandleft ) as GameObject;
					go.transform.position = other.gameObject.transform.position;
				}
				Destroy( go, 1f );

				script.setTarget( actorcontroller.targetActorCont.mytargetObject.transform, actorcontroller.playername );

				DbsSoundManager.GetInstance().PlaySE( 40,1f,false,1f );

			}else if( actorcontroller.ckAvoid() ){
				// The projectile is not destroyed and sends no message; it just stops homing.
				script.HomingOff();
			}else if( actorcontroller.ckGuard() ){
			
				go					= GameObject.Instantiate( actorcontroller.guard_effect ) as GameObject;
				go.transform.position = other.gameObject.transform.position;
				
				Destroy( script.gameObject );
				Destroy( go, 0.5f );

				// Guard and hit send the same payload, "kidan:" only for type "kidans" and
				// "chargekidan:" otherwise; they differ only in the effect spawned.
				// RequireReceiver logs an error if no handler exists.
				if( script.type.Equals("kidans") ){
					actorcontroller.SendMessage( "Attacked", "kidan:"+script.type, SendMessageOptions.RequireReceiver );
				}else{
					actorcontroller.SendMessage( "Attacked", "chargekidan:"+script.type, SendMessageOptions.RequireReceiver );
				}

			}else{
				go					= GameObject.Instantiate( kidanhiteffect ) as GameObject;
				go.transform.position = other.gameObject.transform.position;
				
				Destroy( script.gameObject );
				Destroy( go, 0.5f );

				if( script.type.Equals("kidans") ){
					actorcontroller.SendMessage( "Attacked", "kidan:"+script.type, SendMessageOptions.RequireReceiver );
				}else{
					actorcontroller.SendMessage( "Attacked", "chargekidan:"+script.type, SendMessageOptions.RequireReceiver );
				}
			}

		}
	}


}

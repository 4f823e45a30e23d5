/*
 * Moves a projectile along its local forward axis each physics step and, while homing time
 * remains, turns it toward a stored position. setTarget or setTargetPos arms the projectile and
 * schedules its destruction. HomingOff ends homing and disables the collider. Stop halts movement
 * and removes a child Rigidbody.
 */
using UnityEngine;

public class DdsEffFireBall : MonoBehaviour {
    public float destroyTime = 1.0f;
    public float translationSpeedZ = 20f;
    public float homingtime = 2f;
    public float rotationDamping = 5f;

    public GameObject target = null;

    public Collider hitcol = null;

    public string type = "kidans";

    public Vector3 position;

    public float homingres;

    public bool actflg = false;

    private Vector3 wkpos;

	void Start() {
	}

    public void setTarget(Transform tr,string tag = null) {
        position = tr.position;
        homingres = homingtime;
        // hitcol must be assigned before this call; a tag given here replaces the collider's
        // tag.
        if (tag != null) hitcol.tag = tag;

        // The initial aim is jittered up to 15 units sideways and -1 to 2 units vertically around
        // the target, so shots start spread out and curve in while homing lasts.
        wkpos = new Vector3(position.x + Random.Range(-15.0f,15.0f), position.y + Random.Range(-1.0f,2.0f), position.z );

        // A Lerp factor of 1 gives exactly the look rotation, so the heading is set at once.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(wkpos - transform.position), 1.0f );

        actflg = true;

        homingres = homingtime;
        Destroy(this.gameObject,destroyTime);
    }

    public void setTargetPos(Vector3 pos,string tag = null) {
        position = pos;
        homingres = homingtime;
        if (tag != null) hitcol.tag = tag;

        wkpos = new Vector3(position.x + Random.Range(-15.0f,15.0f), position.y + Random.Range(-1.0f,2.0f), position.z );

        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(wkpos - transform.position), 1.0f );

        actflg = true;

        homingres = homingtime;
        Destroy(this.gameObject,destroyTime);
    }

    public void HomingOff() {
        homingres = 0f;
        hitcol.enabled = false;
    }

    public void Stop() {
        actflg = false;

        if(hitcol!=null) {
            hitcol.enabled = false;
        }

        Rigidbody ro = this.gameObject.GetComponentInChildren<Rigidbody>();

        Destroy(ro);

    }

    void FixedUpdate() {

        if(actflg==false) {
            return;
        }

        // Homing stops once homingres reaches 0 or below. With homingtime 2 and a 0.02 s step,
        // that is about 100 steps.
        if(homingres>0) {
        	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(position - transform.position), Time.deltaTime * rotationDamping );

        }


        homingres -= Time.deltaTime;
        // player zero-axis-z translation
        transform.Translate(new Vector3(0, 0, translationSpeedZ) * Time.deltaTime);

    }


}

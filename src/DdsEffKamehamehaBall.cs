/*
 * While actFire has set the flag, moves the ball forward along its local z axis on each physics
 * step. moveToTarget instead tweens it to a point with iTween over a given time. actStop clears
 * the flag and removes any iTween component still running.
 */
using UnityEngine;
using System.Collections;

public class DdsEffKamehamehaBall : MonoBehaviour {
    public float translationSpeedZ = 10f;
    public bool activeflg = false;

    public void actFire() {
        activeflg = true;
    }

    public void actStop() {
        activeflg = false;

        iTween iTweenComponent = gameObject.GetComponent<iTween>();

        if(iTweenComponent != null) {
            Destroy(iTweenComponent);
        }

    }

	void FixedUpdate() {
        if(activeflg) {
    		transform.Translate(new Vector3(0, 0, translationSpeedZ) * Time.deltaTime);
        }
	}

    public void moveToTarget(Vector3 tr , float time) {
        
        Hashtable speedParam = new Hashtable();
        speedParam.Add("position",tr);
        speedParam.Add("time",time);
    
    	iTween.MoveTo (this.gameObject, speedParam);

    }
}

/*
 * On any trigger contact, disables further collisions between this collider and the other one.
 */
using UnityEngine;

public class DbsMissFarObject : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		Physics.IgnoreCollision(other, gameObject.GetComponent<Collider>());
	}
}

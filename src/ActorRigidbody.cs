/*
 * Destroys the object of any entering trigger collider tagged "missile"; collisions do nothing.
 */
using UnityEngine;

public class ActorRigidbody : MonoBehaviour {

	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("missile"))
			Destroy(other.gameObject);
	}
	
	private void OnCollisionEnter(Collision collision)
	{
	}

}

/*
 * Destroys any GameObject whose collider enters this object's trigger.
 */
using UnityEngine;

public class OnCollision : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		Destroy(other.gameObject);
	}
}

/*
 * Moves the object toward target at speed units per second. It destroys the object when target is
 * gone, or when a check every 3 seconds finds it at least 50 units away.
 */
using UnityEngine;
using System.Collections;

public class MoveToward : MonoBehaviour {

	public Transform target;
	public float speed;

	// Use this for initialization
	void Start () {

		StartCoroutine(CheckDistance());
	
	}

	IEnumerator CheckDistance()
	{
		while(target != null && Vector3.Distance(transform.position, target.position) < 50f)
		{
			yield return new WaitForSeconds(3f);
		}

		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {

		if(target == null)
		{
			Destroy(this.gameObject);
			return;
		}

		transform.position = Vector3.MoveTowards(transform.position, target.position, speed*Time.deltaTime);
	}
}

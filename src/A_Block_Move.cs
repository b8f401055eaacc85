/*
 * Moves and spins this 2D object every frame, flipping the spin direction at random every
 * rotationTime seconds through a self-rescheduling Invoke. Any collision reverses the movement,
 * sets new speeds and starts a countdown. At 2.8 seconds it fades the material to transparent over
 * one second, and at 5 seconds it destroys the object.
 */
using UnityEngine;
using System.Collections;

public class A_Block_Move : MonoBehaviour {
	public float rotationSpeed;
	public float movementSpeed;
	public float rotationTime;
	public float timeCountDown;
	public bool getCount;
	public bool shakePhone;
	private Vector3 originalPos;
	private bool fading;
	// Use this for initialization
	void Start () {
		Invoke("ChangeRotation",rotationTime);
		timeCountDown = Time.deltaTime;
	}
	
	/// <summary>
	/// Rescheduling at the end repeats the coin flip with the current rotationTime, so a
	/// collision's value of 10 sets the following interval.
	/// </summary>
	void ChangeRotation(){
		if(Random.value > 0.5f){
			rotationSpeed = -rotationSpeed;
		}
		Invoke("ChangeRotation",rotationTime);
	}

	void OnCollisionEnter2D(Collision2D coll) {
		rotationTime = 10;
		rotationSpeed = -10;
		movementSpeed = -2;
		getCount = true;
		shakePhone = true;
	}

	private IEnumerator FadeTo(float aValue, float aTime) {
		float alpha = transform.renderer.material.color.a;
		// t grows by deltaTime/aTime, so the fade lasts about aTime seconds; the colour is also
		// forced to white.
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime) {
			Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
			transform.renderer.material.color = newColor;
			yield return null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(getCount){
			timeCountDown += Time.deltaTime;
		}
		if(shakePhone){
		}
		// fading keeps the coroutine from starting more than once.
		if(timeCountDown >= 2.8f && !fading){
			fading = true;
			StartCoroutine(FadeTo(0.0f, 1f));
			shakePhone = false;
		}
		if(timeCountDown >= 5f){
			Destroy(gameObject);

		}
		transform.Rotate(new Vector3(0,0,rotationSpeed*Time.deltaTime));
		transform.position += transform.up * movementSpeed * Time.deltaTime;
	}
}

using UnityEngine;

public class SharkCageShimmy : MonoBehaviour {

	public GameObject divey;
	public float min;
	public float max;
	public float direction;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		float nextX = transform.position.x + direction * Time.deltaTime;
		transform.position = new Vector3(nextX, transform.position.y, transform.position.z);
		// Keeps the cage within min to the left and max to the right of divey's current x,
		// turning back toward divey on overshoot.
		if(nextX < divey.transform.position.x - min || nextX > divey.transform.position.x + max)
		{
			direction = Mathf.Sign(divey.transform.position.x - nextX) * Mathf.Abs(direction);
		}
	}
}

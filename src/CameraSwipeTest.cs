/*
 * Moves the object along its local y by the first touch's drag, opposite the finger: a 10-pixel
 * upward drag with moveSpeed 1 moves it 10 units down.
 */
using UnityEngine;

public class CameraSwipeTest : MonoBehaviour {

	public float moveSpeed = 1f;
	public float vLim = 5f;
	public float hLim = 5f;
	private Vector3 offset;
	private Vector3 originPos;

	// Use this for initialization
	void Start () {
		offset = Vector2.zero;
		originPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				var previous = Input.GetTouch(0).deltaPosition;
				transform.Translate(0f, -previous.y * moveSpeed, 0f);
			}
		}
	}
}

/*
 * Pans an orthographic camera by touch drag, lets it coast after the finger lifts, and keeps it
 * inside a rectangular Frame. While the first touch moves, the camera shifts opposite the drag and
 * keeps that step as driftVector. When the touch ends, drift replays the step with a factor that
 * falls from 1 to 0 over driftDuration seconds. Frame.Lock runs last in Update, so both drag and
 * drift are clamped. In the editor, OnDrawGizmos widens the frame to at least the camera's view
 * and draws its outline.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class MainMenuCamera : MonoBehaviour {

	private Camera cam;

	public float moveSpeed = 1f;

	[System.Serializable]
	public class Frame
	{
		public Vector2 center;
		public float Left = 1f;
		public float Right = 1f;
		public float Top = 1f;
		public float Bottom = 1f;

		/// <summary>
		/// Clamps the camera center so that its whole view stays inside the frame. For example,
		/// center x 0, Left and Right 10 and a view width of 8 allow x from -6 to 6.
		/// </summary>
		public void Lock(ref Camera orthographicCamera)
		{		
			float cameraHeight = orthographicCamera.orthographicSize * 2f;
			float cameraWidth = cameraHeight * orthographicCamera.aspect;

			orthographicCamera.transform.position = new Vector3(Mathf.Clamp (orthographicCamera.transform.position.x, (center.x-Left+(cameraWidth)/2), (center.x+Right-(cameraWidth/2))), 
			                                                    Mathf.Clamp (orthographicCamera.transform.position.y, (center.y-Bottom+(cameraHeight)/2), (center.y+Top-(cameraHeight/2))), 
			                                                    orthographicCamera.transform.position.z);
		}

	}

	public Frame frame;

	bool drift;
	float driftDuration;
	float timer;
	Vector2 driftVector;

	// Use this for initialization
	void Start () {
		cam = camera;
		driftDuration = 1f;
		drift = false;
		timer = 0f;

		driftVector = Vector2.zero;
	}
	
	// Update is called once per frame
	string str;
	void Update () {

		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				var previous = Input.GetTouch(0).deltaPosition;
				Vector3 movement = Vector3.zero;

				// Dragging cancels any coast in progress, so drift only follows a release.
				drift = false;

				if(Mathf.Abs (previous.x) > 0f)
				{
					movement.x = previous.x * moveSpeed * Time.deltaTime * -1f;
				}
				
				if(Mathf.Abs (previous.y) > 0f)
				{
					movement.y = previous.y * moveSpeed * Time.deltaTime * -1f;
				}

				driftVector = movement;
				transform.Translate( movement );

				str = previous.ToString();
			}
		}

		if(drift)
		{
			// The step shrinks linearly. With driftDuration 1, the first coast frame repeats the
			// full last drag step, and at 0.5 s left it repeats half of it.
			transform.Translate ( driftVector * timer / driftDuration);

			timer -= Time.deltaTime;
			if(timer <= 0f)
			{
				drift = false;
			}
		}


		// This check comes after the drift block, so a release starts the coast on that frame and
		// its first step is applied on the next one.
		if(!drift && Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				drift = true;
				timer = driftDuration;
			}
		}

		frame.Lock (ref cam);
	}


	void OnGUI()
	{
		GUILayout.Label(str);
	}

	void OnDrawGizmos()
	{
		// Raises Top and Bottom, or Right and Left, to half the view size each when the frame is
		// smaller than the view. The widened frame is centered on center.
		if( (frame.Top + frame.Bottom) < this.camera.orthographicSize *2)
		{
			frame.Top = this.camera.orthographicSize;
			frame.Bottom = frame.Top;
		}

		if( (frame.Right + frame.Left) < (this.camera.orthographicSize*2) * this.camera.aspect)
		{
			frame.Right = this.camera.orthographicSize * this.camera.aspect;
			frame.Left = frame.Right;
		}
	 
		Gizmos.color = Color.blue;
		Vector3 topleft = new Vector3 (frame.center.x - frame.Left, frame.center.y + frame.Top);
		Vector3 topright = new Vector3 (frame.center.x + frame.Right, frame.center.y + frame.Top);
		Vector3 bottomleft = new Vector3 (frame.center.x - frame.Left, frame.center.y - frame.Bottom);
		Vector3 bottomright = new Vector3 (frame.center.x + frame.Right, frame.center.y - frame.Bottom);
		Gizmos.DrawLine(topleft, bottomleft);
		Gizmos.DrawLine(topright, bottomright);
		Gizmos.DrawLine(topleft, topright);
		Gizmos.DrawLine(bottomleft, bottomright);
	}
}

/*
 * Shows touch drag as bar scales. While the first touch moves, the red bars take that frame's
 * delta and the blue bars the running sum, both scaled by compensate. The sum clears when the
 * touch ends, but the bars keep their last scale.
 */
using UnityEngine;

public class TouchDeltaTest : MonoBehaviour {

	private Vector2 drag;
	public Transform dragObjectX;
	public Transform dragObjectY;
	public Transform deltaObjectX;
	public Transform deltaObjectY;
	[Range(0f,1f)]
	public float compensate = 0.1f;

	// Use this for initialization
	void Start () {
		dragObjectX.GetComponentInChildren<MeshRenderer>().material.color = Color.blue;
		dragObjectY.GetComponentInChildren<MeshRenderer>().material.color = Color.blue;
		deltaObjectX.GetComponentInChildren<MeshRenderer>().material.color = Color.red;
		deltaObjectY.GetComponentInChildren<MeshRenderer>().material.color = Color.red;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				var delta = Input.GetTouch(0).deltaPosition;
				// With compensate 0.1, a 40-pixel move sets the red x bar to 4 and adds 4 to the
				// blue one.
				delta *= compensate;

				drag += delta;
				dragObjectX.localScale = new Vector3(drag.x, 0.5f, 0.5f);
				dragObjectY.localScale = new Vector3(0.5f, drag.y, 0.5f);

				deltaObjectX.localScale = new Vector3(delta.x, 0.3f, 0.3f);
				deltaObjectY.localScale = new Vector3(0.3f, delta.y, 0.3f);
			}
		}

		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				drag = Vector2.zero;
			}
		}
	}
}

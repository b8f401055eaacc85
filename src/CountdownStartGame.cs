/*
 * Plays a splash sound and disables the DiveyController while a TextMesh counts down from
 * countFrom. When the time reaches zero, it enables the controller and destroys its own
 * GameObject.
 */
using UnityEngine;
using QualaVik;

public class CountdownStartGame : MonoBehaviour {

	public TextMesh display;
	public DiveyController dc;
	private float remainingTime;
	public float countFrom = 3f;

	// Use this for initialization
	void Start ()
	{
		SFX.instance.PlayOneShot("SFX_Splash");
		dc.enabled = false;
		remainingTime = countFrom;
		display.text = remainingTime.ToString("F1");
	}
	
	// Update is called once per frame
	void Update () {
		remainingTime -= Time.deltaTime;
		display.text = remainingTime.ToString("F1");

		if( Mathf.Approximately ( remainingTime, 0f ) || remainingTime < 0f )
		{
			dc.enabled = true;
			// Destroying the object stops Update, so the controller is enabled only once.
			Destroy(this.gameObject);
		}
	}
}

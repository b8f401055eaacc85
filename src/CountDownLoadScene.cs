/*
 * Counts down from countFrom seconds and shows the remaining time to one decimal when a display is
 * set. At zero or below it loads the scene named loadThis.
 */
using UnityEngine;

public class CountDownLoadScene : MonoBehaviour {

	public GUIText display;

	private float remainingTime;
	private bool stopCount;

	public float countFrom = 3f;
	public string loadThis = string.Empty;

	// Use this for initialization
	void Start () {
		stopCount = false;
		remainingTime = countFrom;

		RefreshText();
	}
	
	// Update is called once per frame
	void Update ()
	{
		remainingTime -= Time.deltaTime;
		countFrom = remainingTime;

		RefreshText();

		// stopCount keeps the load request to a single call, since Update keeps running until the
		// new scene replaces this one.
		if(stopCount == false)
		{
			if( Mathf.Approximately ( remainingTime, 0f) || remainingTime < 0f)
			{
				stopCount = true;
				Application.LoadLevel(loadThis);
			}
		}
	}

	void RefreshText()
	{
		if(display != null)
		{
			display.text = remainingTime.ToString("F1");
		}
	}

}

/*
 * Shows the last game's depth and duration from PlayerPrefsX, rereading them every frame and
 * formatting each to two decimals.
 */
using UnityEngine;
using QualaVik;

public class CheckScore : MonoBehaviour {

	public GUIText depthText;
	public GUIText durationText;

	void Start () {
	
	}
	
	void Update () {
		depthText.text = "Depth (M): " + PlayerPrefsX.Float["LastGameDepth"].ToString("F2");
		durationText.text = "GameTime (S): " + PlayerPrefsX.Float["GameDuration"].ToString("F2");
	}
}

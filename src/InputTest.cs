using UnityEngine;
using System;

public class InputTest : MonoBehaviour {

	private string testNumber;
	public GUISkin guiSkin;

	private string display;

	// Use this for initialization
	void Start () {
		testNumber = string.Empty;
		display = "Show Test #";
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if(guiSkin != null)
		{
			GUI.skin = guiSkin;
		}

		// The field is full screen width so it is easy to tap on a touch device.
		testNumber = GUILayout.TextField(testNumber, GUILayout.Width(Screen.width));

		if( GUILayout.Button("Save", GUILayout.Width(Screen.width)))
		{
			PlayerPrefs.SetString("testNumber", testNumber);
		}

		if( GUILayout.Button("Snap"))
		{
			// The file name uses a 24-hour clock, so shots taken in different seconds never share a
			// name.
			Application.CaptureScreenshot("DJ-"+ DateTime.Now.ToString("yy-MM-dd-HH-mm-ss") +".png");
		}

		// Tapping this button shows the saved test number, or the prompt again if nothing has been
		// saved.
		if(GUILayout.Button(display))
		{
			if(PlayerPrefs.HasKey("testNumber"))
				display = "Test # : " + PlayerPrefs.GetString("testNumber");
			else
				display = "Show Test #";
		
		}
	}
}

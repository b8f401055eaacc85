/*
 * When called, plays the button sound and opens a fixed store page through Application.OpenURL.
 */
using UnityEngine;
using QualaVik;

public class LoadDiveyOOiTunes : MonoBehaviour {
	public void update()
	{
		SFX.instance.PlayOneShot("SFX_Button");
		Application.OpenURL("https://itunes.apple.com/us/app/example-game/id000000000?mt=8");
	}
}

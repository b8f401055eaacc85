/*
 * When called, plays the button sound and opens a fixed website through Application.OpenURL.
 */
using UnityEngine;
using QualaVik;

public class LoadTorvavanURL : MonoBehaviour {
	public void update()
	{
		SFX.instance.PlayOneShot("SFX_Button");
		Application.OpenURL("http://www.studio.example");
	}
}

/*
 * When called, plays the button sound and opens a fixed social page through Application.OpenURL.
 */
using UnityEngine;
using QualaVik;

public class LoadFacebookURL : MonoBehaviour {
	public void update()
	{
		SFX.instance.PlayOneShot("SFX_Button");
		Application.OpenURL("https://www.facebook.com/pages/ExampleStudio/000000000000000");
	}
}

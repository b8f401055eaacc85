/*
 * When called, plays the button sound and opens a fixed store page through Application.OpenURL.
 */
using UnityEngine;
using QualaVik;

public class LoadDiveyOOGoogle : MonoBehaviour {
	public void update()
	{
		SFX.instance.PlayOneShot("SFX_Button");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game&hl=en");
	}
}

/*
 * On start, plays the button sound and loads the scene named in sceneName.
 */
using UnityEngine;
using QualaVik;
public class LoadThisLevelCredits : MonoBehaviour {
	public string sceneName;
	
	void Start () {
		SFX.instance.PlayOneShot("SFX_Button");
		Application.LoadLevel(sceneName);
	}
}

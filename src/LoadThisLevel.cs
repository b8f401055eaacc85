/*
 * On start, plays the button sound and loads the scene at index playerSelection in sceneName.
 */
using UnityEngine;
using QualaVik;
public class LoadThisLevel : MonoBehaviour {
	public string[] sceneName;
	
	void Start () {
		SFX.instance.PlayOneShot("SFX_Button");
		Application.LoadLevel(sceneName[GameDataManager.instance.playerSelection]);
	}
}

/*
 * Loads the scene named sceneName when the object is clicked.
 */
using UnityEngine;

public class SimpleSceneSwitch : MonoBehaviour {

	public string sceneName;

	void OnMouseDown()
	{
		Application.LoadLevel(sceneName);
	}
}

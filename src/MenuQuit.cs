/*
 * Button handlers: Quit exits the application, and Resume loads the main menu scene.
 */
using UnityEngine;

public class MenuQuit : MonoBehaviour {
	public void Quit () {
		Application.Quit();
	}

	public void Resume () {
		Application.LoadLevel("DJPO_MainMenuBiteyShark");
	}
}

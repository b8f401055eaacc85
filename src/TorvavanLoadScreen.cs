using UnityEngine;

public class TorvavanLoadScreen : MonoBehaviour {

	public float timer = 4.0f;



	// Update is called once per frame
	void Update ()
	{
		// If the timer ends, move into the real game.
		timer -= Time.deltaTime;
		// Loads the main menu once 4 seconds (by default) have passed since the first frame.
		if(timer <= 0f)
		{
			Application.LoadLevel("DJPO_MainMenuBiteyShark");
		}
	}
}

/*
 * Turns a click on this collider into the menu action chosen in the inspector. Pause and Resume
 * set Time.timeScale to 0 or 1 along with the pause menu flag. Continue, Quit and Endgame call
 * Resume before handing off to the event handler, so the game is back at normal speed when the
 * handler runs.
 */
using UnityEngine;
using QualaVik;

public class InGameMenuAction : MonoBehaviour {
	public enum Action
	{
		PAUSE,
		RESUME,
		CONTINUE,
		QUIT_TO_TITLE,
		END_GAME,
		AIR_BRAKE
	}
	public InGameMenuAction.Action actionOnClick;
	public EventHandler eventHandler;

	void OnMouseDown()
	{		
		switch(actionOnClick)
		{
		case Action.PAUSE:
			Pause();
			break;
		case Action.RESUME:
			Resume();
			break;
		case Action.CONTINUE:
			Continue();
			break;
		case Action.QUIT_TO_TITLE:
			Quit ();
			break;
		case Action.END_GAME:
			SFX.instance.PlayOneShot("SFX_Button");
			Endgame();
			break;
		case Action.AIR_BRAKE:
			eventHandler.diveyController.AirBrake();
			break;
		default:
			break;
		}
	}

	void Continue()
	{
		// Pays for a continue from the saved shell bank. With 120 shells and a fee of 100, the
		// bank drops to 20 and the next fee becomes 150. An unset fee reads as 0, so that continue
		// costs nothing, and with too few shells the click does nothing.
		if(GameDataManager.instance.ShellInBank >= GameDataManager.instance.ContinueFee)
		{
			GameDataManager.instance.ShellInBank -= GameDataManager.instance.ContinueFee;
			GameDataManager.instance.ContinueFee += 50;
			UI.instance.shellInBankText.text = GameDataManager.instance.ShellInBank.ToString();
			Resume ();
			eventHandler.Continue();
			UI.instance.ShowBank();
			SFX.instance.PlayOneShot("SFX_Shell");
		}
	}

	void Quit()
	{
		Resume ();
		eventHandler.QuitToMainMenu();
	}

	void Endgame()
	{
		Resume ();
		eventHandler.EndGame();
	}

	void Pause()
	{
		Time.timeScale = 0;
		UI.instance.ShowPauseMenu = true;
	}

	void Resume()
	{
		Time.timeScale = 1;
		UI.instance.ShowPauseMenu = false;
	}

	void Update()
	{
		// Escape only pauses; leaving the pause needs a RESUME button.
		if(Input.GetKeyDown (KeyCode.Escape)==true)
		{
			Pause();
		}
	}
}

/*
 * Runs main menu clicks. Each instance carries one action from the inspector, and OnMouseDown
 * sends it to the camera controller mmcl, to a scene load, or to the shark cage advertisement
 * flow. Start decides whether the advertisement button is shown. Once per run, it also initializes
 * Unity Ads and sets sharkCage to 2. The shark cage flow calls Start again to hide the button
 * after use.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using QualaVik;

public class MainMenuAction : MonoBehaviour {

	/// <summary>
	/// Static, so the Ads initialization and the sharkCage reset happen once per application run
	/// rather than on every scene load.
	/// </summary>
	private static bool advertisementUnityInit = false;
	public  MainMenuCameraLocked mmcl;
	
	public enum Action
	{
		GO_TO_TOP_FRAME,
		AWAY_FROM_TOP_FRAME,
		SHOW_STORE,
		CLOSE_STORE,
		START_GAME_WITH_DIVEY,
		SHOW_FEATURE_DISABLED,
		CLOSE_FEATURE_DISABLED,
		START_BITEY_SHARKJONES,
		START_BITEY_SHARKJAYNE,
		START_CREDITS,
		START_MAINMENU,
		SHARK_CAGE,
	}
	public MainMenuAction.Action actionOnClick;
	private bool showAdvertisement;
	private DiveyController diveyController;

	void OnMouseDown()
	{
		switch(actionOnClick)
		{

		case Action.AWAY_FROM_TOP_FRAME:
			SFX.instance.PlayOneShot("SFX_Button");
			mmcl.AwayFromTopFrame();
			break;
		case Action.GO_TO_TOP_FRAME:
			SFX.instance.PlayOneShot("SFX_Transition");
			mmcl.GoToTopFrame();
			break;
		case Action.SHOW_STORE:
			mmcl.ShowStore();
			break;
		case Action.CLOSE_STORE:
			mmcl.CloseStore();
			break;
		case Action.SHOW_FEATURE_DISABLED:
			mmcl.ShowFeatureDisabled();
			break;
		case Action.START_BITEY_SHARKJONES:
			// playerSelection is the index LoadThisLevel later uses to pick its scene: 0 here, 1
			// for the other character.
			GameDataManager.instance.playerSelection = 0;
			Application.LoadLevel("DJPO_LoadingScreen");
			break;	
		case Action.START_BITEY_SHARKJAYNE:
			GameDataManager.instance.playerSelection = 1;
			Application.LoadLevel("DJPO_LoadingScreen");
			break;	
		case Action.START_CREDITS:
			SFX.instance.PlayOneShot("SFX_Button");
			Application.LoadLevel("DJPO_LoadingScreenCredits");
			break;	
		case Action.START_MAINMENU:
			SFX.instance.PlayOneShot("SFX_Button");
			Application.LoadLevel("DJPO_MainMenuBiteyShark");	
			break;
		case Action.CLOSE_FEATURE_DISABLED:	
			mmcl.CloseFeatureDisabled();
			break;
		case Action.START_GAME_WITH_DIVEY:
			GameDataManager.instance.StartGameWith = "QualaVik";
			SFX.instance.PlayOneShot("SFX_Splash");
			rigidbody2D.gravityScale = 1f;
			break;
		case Action.SHARK_CAGE:
			SFX.instance.PlayOneShot("SFX_Button");

			// Runs only when Start left showAdvertisement true, which happens when
			// advertisementTime was 0 or less. Setting the time to 30 and calling Start again
			// hides the AD_Button object and clears the flag if the button is found, so the next
			// click skips this branch.
			if(showAdvertisement)
			{	
				GlobalVariables.advertisementTime = 30f;
				Start();

				if(Advertisement.isReady())
				{
					Advertisement.Show();
					// Random.Range with ints excludes the upper bound, so sharkCage becomes 3, 4
					// or 5, which picks the panel ShowFeatureDisabled turns on. If no ad is ready,
					// sharkCage keeps its value.
					GameDataManager.instance.sharkCage = Random.Range(3, 6);
				}

				mmcl.ShowFeatureDisabled();
			}
			break;
		default:
			break;
		}
	}

	void Start()
	{
		// A positive advertisementTime hides the button; showAdvertisement also stays false when
		// no AD_Button object is found.
		if(GlobalVariables.advertisementTime > 0.0f)
		{
			GameObject advertisementButton = GameObject.FindGameObjectWithTag("AD_Button");
			if(advertisementButton)
			{
				advertisementButton.SetActive(false);
				showAdvertisement = false;
			} 
		}
		else
		{
			showAdvertisement = true;
		}
		if(advertisementUnityInit == true)
		{
            return;
		}
		else
		{
        	Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			advertisementUnityInit = true;
			GameDataManager.instance.sharkCage = 2; 
		}
	}
	void Update()
	{
		if(Input.GetKeyDown (KeyCode.Escape)==true)
		{
			// In the credits scene Escape reuses the START_MAINMENU path, which leaves
			// actionOnClick changed on this object; in any other scene it loads the quit menu.
			if(Application.loadedLevelName == "CreditsBiteyShark")
			{
				actionOnClick = Action.START_MAINMENU;
				OnMouseDown();
			}
			else
			{
				Application.LoadLevel("QuitMenu");
			}
		}
	}
}

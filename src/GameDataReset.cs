/*
 * On click, sets best depth and time to zero, the bank to 1000 shells, the three shop items to
 * unbought and sharkCage to 2. It then refreshes the stat display and the shop.
 */
using UnityEngine;
using QualaVik;

public class GameDataReset : MonoBehaviour {

	public StatDisplay sd;
	public Shop shop;

	void OnMouseDown ()
	{
		QualaVik.GameDataManager.instance.MaximumDepthAchieved = 0f;
		QualaVik.GameDataManager.instance.MaximumTimeAchieved = 0f;
		QualaVik.GameDataManager.instance.ShellInBank = 1000;

		PlayerPrefsX.Float["LastGameDepth"] = 0f;
		PlayerPrefsX.Float["GameDuration"] = 0f;

		PlayerPrefsX.Bool["boughtDiveLight"] = false;
		PlayerPrefsX.Bool["boughtDivingBoots"] = false;
		PlayerPrefsX.Bool["boughtShellMagnet"] = false;
		QualaVik.GameDataManager.instance.sharkCage = 2;

		sd.SendMessage("Start");

		shop.Reload ();
	}
}

/*
 * Buys one upgrade on click. If the bank holds at least amountRequired shells, it deducts them,
 * sets the matching saved flag and asks the shop to refresh.
 */
using UnityEngine;
using QualaVik;

public class ShopAction : MonoBehaviour
{
	public enum Action
	{
		BUY_SHELL_MAGNET,
		BUY_DIVE_LIGHT,
		BUY_DIVING_BOOTS,
	}

	public Action actionOnClick;
	public int amountRequired;

	public Shop shop;
	void OnMouseDown()
	{
		// A price equal to the bank is allowed and leaves 0 shells.
		if(amountRequired > GameDataManager.instance.ShellInBank)
		{
			return;
		}
		GameDataManager.instance.ShellInBank -= amountRequired;
		switch(actionOnClick)
		{
		case Action.BUY_DIVE_LIGHT:
			PlayerPrefsX.Bool["boughtDiveLight"] = true;
			break;
		case Action.BUY_DIVING_BOOTS:
			PlayerPrefsX.Bool["boughtDivingBoots"] = true;
			break;
		case Action.BUY_SHELL_MAGNET:
			PlayerPrefsX.Bool["boughtShellMagnet"] = true;
			break;
		default:
			break;
		}
		shop.Reload();
    }
}

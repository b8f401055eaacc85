/*
 * Shows the banked shell count and, for the magnet, dive light and diving boots, either the buy
 * button or the purchased marker, based on saved PlayerPrefsX flags. Reload runs at Start and
 * again after each ShopAction purchase, so the display follows the saved state.
 */
using UnityEngine;
using QualaVik;

public class Shop : MonoBehaviour
{
	public ShopAction btn_shellMagnet;
	public ShopAction btn_diveLight;
	public ShopAction btn_divingBoot;

	public GameObject purchased_SM;
	public GameObject purchased_DL;
	public GameObject purchased_DB;

	public TextMesh txt_shellInBank;

	// Use this for initialization
	void Start ()
	{
		Reload();
	}

	public void Reload()
	{
        Debug.Log("Reload");
		txt_shellInBank.text = GameDataManager.instance.ShellInBank.ToString();

		bool _boughtShellMagnet = PlayerPrefsX.Bool["boughtShellMagnet"];
		bool _boughtDiveLight = PlayerPrefsX.Bool["boughtDiveLight"];
		bool _boughtDivingBoots = PlayerPrefsX.Bool["boughtDivingBoots"];

		btn_shellMagnet.gameObject.SetActive(!_boughtShellMagnet);
		purchased_SM.SetActive(_boughtShellMagnet);
		btn_diveLight.gameObject.SetActive(!_boughtDiveLight);
		purchased_DL.SetActive(_boughtDiveLight);
		btn_divingBoot.gameObject.SetActive(!_boughtDivingBoots);
		purchased_DB.SetActive(_boughtDivingBoots);
	}
}

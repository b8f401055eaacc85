/*
 * Destroys anything entering this trigger, adds one to the banked shell count, copies that count
 * to the UI and plays a sound.
 */
using UnityEngine;

public class BankCollider : MonoBehaviour

{
	void OnTriggerEnter2D(Collider2D other)
	{
		Destroy(other.gameObject);
	
		QualaVik.UI ui = QualaVik.UI.instance;

		QualaVik.GameDataManager gdm = QualaVik.GameDataManager.instance;
		
		ui.shellInBankCount = ++gdm.ShellInBank;

		QualaVik.SFX.instance.PlayOneShot("SFX_Shell");
	}
}

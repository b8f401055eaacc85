/*
 * On click, resets the saved subject number to 0 and shows 0.
 */
using UnityEngine;
using QualaVik;

public class ResetSubject : MonoBehaviour {

	public GUIText display_subjectNumber;

	void OnMouseDown()
	{
		PlayerPrefsX.Int["subjectNumber"] = 0;
		display_subjectNumber.text = "0";
	}

}

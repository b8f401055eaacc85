/*
 * Shows the saved subject number and, on each click, adds one to the value stored in PlayerPrefsX
 * and shows the result.
 */
using UnityEngine;
using QualaVik;

public class NextSubject : MonoBehaviour {

	public int subjectNumber;
	public GUIText display_subjectNumber;

	void Start () {
		subjectNumber = PlayerPrefsX.Int["subjectNumber"];
		display_subjectNumber.text = subjectNumber.ToString();
	}

	void OnMouseDown()
	{
		subjectNumber = PlayerPrefsX.Int["subjectNumber"] += 1;
		display_subjectNumber.text = subjectNumber.ToString();

	}

}

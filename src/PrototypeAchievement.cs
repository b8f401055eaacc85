/*
 * Each A press runs a delegate chain of FCA then FCB, logging the counter, and FCB is dropped
 * after a set number of presses.
 */
using UnityEngine;
using QualaVik;
public class PrototypeAchievement : MonoBehaviour {

	public delegate void FunctionCall();

	public FunctionCall fc;
	private int count;
	public int countBeforeDeletingFCB = 3;

	// Use this for initialization
	void Start ()
	{
		fc = FCA;

		fc += FCB;

		count = countBeforeDeletingFCB;
	}

	void FCA()
	{
		Debug.Log("FCA" + count);
	}

	void FCB()
	{
		Debug.Log("FCB" + count);
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.A))
		{
			fc();
			// With countBeforeDeletingFCB 3, FCB logs on the first four presses, and later presses
			// run only FCA.
			if((count -= 1) < 0)
			{
				fc -= FCB;
			}
		}

	}
}

using UnityEngine;

public class OnMouseTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown()
	{
		// Random.Range with int arguments excludes the maximum, so each channel is 0.5 to 0.9 and
		// the colour stays light.
		GetComponent<MeshRenderer>().material.color = new Color((float)UnityEngine.Random.Range(5, 10)/10, (float)UnityEngine.Random.Range(5, 10)/10, (float)UnityEngine.Random.Range(5, 10)/10);
	}

}

/*
 * Builds a delegate that flattens the object and, while the saved bounce count is under 10, also
 * turns its first material red. It runs the delegate immediately. Collisions raise the count, and
 * pressing S saves it and rebuilds the delegate.
 */
using UnityEngine;
using QualaVik;

public class PrototypeAchievementV1 : MonoBehaviour {

	int bounceCount;

	delegate void Function(GameObject g);
	Function f;

	static Function df;
	static Function dg;
	static Function dh;

	// Use this for initialization
	void Start () {

		f = delegate(GameObject g) {};

		Init();
	}

	void Init()
	{

		bounceCount = PlayerPrefsX.Int["Prototype-BounceCount"];

		// Assigning with = replaces the chain, so each Init starts from the scale action alone.
		f = delegate(GameObject g) {
			g.transform.localScale = new Vector3(10.0f, 0.1f, 10.0f);
		};

		if(bounceCount < 10)
		{
			f += delegate(GameObject g) {
				g.GetComponent<MeshRenderer>().materials[0].color = Color.red;
			};
		}

		f.Invoke(gameObject);
		Debug.Log("List Length" + f.GetInvocationList().Length);
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.S))
		{
			PlayerPrefsX.Int["Prototype-BounceCount"] = bounceCount;
			Init();
		}

	}

	void OnCollisionEnter(Collision collision) {
		bounceCount += 1;
		Debug.Log("BounceCount : " + bounceCount);

	}
}

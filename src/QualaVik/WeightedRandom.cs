/*
 * Picks a GameObject at random in proportion to element weights, using running sums computed in
 * Start.
 */
#region using directives

using UnityEngine;

#endregion

namespace QualaVik {
#region

public class WeightedRandom : MonoBehaviour {

	public Element[] elements;

	int[] _accumulate;

	#region events

	void Start () {
		ComputeWeightage();
	}

	#endregion

	#region public methods

	public void ComputeWeightage () {
		if (elements == null)
			return;
		if (elements.GetLength(0) == 0)
			return;

		// Builds running sums, so weights 2 and 3 give 2 and 5.
		_accumulate = new int[elements.GetLength(0)];
		_accumulate[0] = elements[0].weight;

		for (int i = 1; i < elements.GetLength(0); ++i)
			_accumulate[i] = _accumulate[i - 1] + elements[i].weight;
	}

	public GameObject GetOne () {

		// Draws from 0 to the total minus one. With sums 2 and 5, draws 0–1 pick the first element
		// and 2–4 the second. Needs ComputeWeightage to have run first.
		int random = Random.Range(0, _accumulate[_accumulate.GetLength(0) - 1]);
		for (int i = 0; i < elements.GetLength(0); ++i) {
			if (random < _accumulate[i])
				return elements[i].item;
		}

		return null;
	}

	#endregion

	#region

	[System.Serializable]
	public class Element {

		public static int MIN = 1;
		public static int MAX = 100;

		public GameObject item;
		public int weight;
	
		/// <summary>
		/// Default constructor.
		/// </summary>
		public Element () {			
			item = null;
			weight = MIN;
		}
	
	}

	#endregion

}

#endregion

}

using UnityEngine;

namespace QualaVik
{
	public class CameraFollow : MonoBehaviour {

		public Vector3 cameraOffset;
		public Transform target;

		private Quaternion rotation;

		void Start () {
			rotation = Quaternion.Euler(0f,0f,0f);
		}
		
		void LateUpdate () {
			// Unity's bool test on an object checks that it exists, so a destroyed target stops
			// the camera from following.
			if (!this.target)
				return;

			transform.position = target.position + cameraOffset ;
			// Holds a fixed rotation so the camera never inherits a tilt.
			transform.rotation = rotation;
		}
	}

	public class Data
	{
		/// <summary>
		/// The entries are kept in a fixed order, so reordering them changes which entry each index
		/// reads.
		/// </summary>
		public static readonly int[] StarCountRequirements = new int[]
		{1, 8, 25, 30, 50, 23, 2, 26, 3, 34, 10, 20, 8, 30, 55, 10, 10, 6, 48, 70, 24, 20, 10, 21, 75, 9, 5, 3, 3, 50, 15, 20, 6, 7, 99, 1, 1};
	}

	public class Key
	{
		public static readonly string StarCountRequirements = "StarCountRequirements";
		public static readonly string StarCounts = "StarCounts";
	}
}

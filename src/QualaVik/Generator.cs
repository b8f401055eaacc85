using UnityEngine;

namespace QualaVik
{
	public class Generator : MonoBehaviour {

		public GenTree genTree;

		public Vector3 nextPos;

		void Start () 
		{
			genTree.Init();

			nextPos = Vector3.zero;

			for(int i =0; i < 10; i++)
			{
				// Uses the block's scale.y as its height, so each block is stacked directly below
				// the previous one.
				GameObject next = genTree.GetOne();

				// A node ID missing from the tree gives null, which is skipped.
				if(next != null)
				{
					WorldBlock nextWorld = next.GetComponent<WorldBlock>();
					Instantiate(next, nextPos, Quaternion.identity);

					nextPos += Vector3.down * nextWorld.scale.y;
				}
			}
		}
	}
}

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
				WorldBlock nextWorld = (WorldBlock) next.GetComponent<WorldBlock>();

				// This null check comes after GetComponent has already been called on next.
				if(next != null)
					Instantiate(next, nextPos, Quaternion.identity);

				nextPos += Vector3.down * nextWorld.scale.y;
			}
		}
	}
}

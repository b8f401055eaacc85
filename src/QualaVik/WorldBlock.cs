/*
 * Marks a block of size scale whose top edge sits at this transform; bottom returns the point
 * scale.y below that edge.
 */
using UnityEngine;

namespace QualaVik
{
	public class WorldBlock : MonoBehaviour
	{
		public Vector3 scale;
		public Color drawColor = Color.red;

		void OnDrawGizmos()
		{
			Vector3 bottomCenter = transform.position + Vector3.down * scale.y * 0.5f;
			Gizmos.color = drawColor;
			Gizmos.DrawWireCube(bottomCenter, scale);
		}

		public Vector3 bottom
		{
			get
			{
				return transform.position + Vector3.down * scale.y;
			}
		}
	}
}

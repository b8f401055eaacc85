/*
 * Scrolls this renderer's material texture by how far parallaxTarget has moved since Start, scaled
 * on each axis by (zDistanceFromTarget − 1) / scale.
 */
using UnityEngine;

namespace QualaVik
{
	public class UVParallax : MonoBehaviour
	{
		public Vector2 zDistanceFromTarget = Vector2.up;
		public Transform parallaxTarget;
		public Vector3 scale;

		private Vector3 _startPosition;
		private Material _parallaxMaterial;

		private Vector2 _parallaxVector;


		void Start()
		{
			_parallaxMaterial = GetComponent<Renderer>().material;
			_startPosition = parallaxTarget.position;
			_parallaxVector = Vector2.zero;
		}

		void Update()
		{
			// With zDistanceFromTarget.y at 2 and scale.y at 10, moving the target up 5 units
			// gives an offset of 0.5; a factor of 1 freezes that axis.
			_parallaxVector.y = (parallaxTarget.position.y - _startPosition.y) * (zDistanceFromTarget.y - 1f) / scale.y;
			_parallaxVector.x = (parallaxTarget.position.x - _startPosition.x) * (zDistanceFromTarget.x - 1f) / scale.x;
			_parallaxMaterial.mainTextureOffset = _parallaxVector;
		}
	}
}

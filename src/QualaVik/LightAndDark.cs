/*
 * Keeps a darkness overlay, its masks and a point light in step with three settings. Setting
 * LightOn, Darkness or LightRadius pushes the value into whichever linked objects are assigned.
 * The getters only return stored values, so nothing in the scene changes until a setter runs.
 */
using UnityEngine;

namespace QualaVik
{
	public class LightAndDark : MonoBehaviour
	{
		public Color darknessColor;

		private float _lightRadius = 10f;
		private bool _lightOn = true;
		public bool LightOn{
			get {return _lightOn;}
			set {
				_lightOn = value;
				if(darkEdge!=null)
				{
					// LightOn shows or hides darkEdge and the first mask only; darkSurface and the
					// second mask stay as they are.
					darkEdge.gameObject.SetActive(_lightOn);
				}
				if(maskForDarknessA!=null)
				{
					maskForDarknessA.gameObject.SetActive(_lightOn);
				}
				pointLight.enabled = _lightOn;
			}
		}
		public float Darkness{
			get {return darknessColor.a;}
			set {
				// Darkness is the alpha of darknessColor. It is written to the shared materials,
				// so every renderer using them changes.
				darknessColor.a = value;
				if(darkSurface!=null)
				{
					darkSurface.sharedMaterial.color = darknessColor;
				}
				if(darkEdge!=null)
				{
					darkEdge.sharedMaterial.color = darknessColor;
				}
			}
		}
		public float LightRadius{
			get {return _lightRadius;}
			set {
				_lightRadius = value;
				if(pointLight!=null)
				{
					// Each linked size is the radius times its own factor: radius 10 with
					// lightRadiusFactor 1.5 gives a light range of 15.
					pointLight.range = _lightRadius * lightRadiusFactor;;
				}
				if(darkEdge!=null)
				{
					darkEdge.transform.localScale = Vector3.one * _lightRadius*darkEdgeScaleFactor;
				}
				if(maskForDarknessA!=null)
				{
					maskForDarknessA.localScale = Vector3.one * _lightRadius*maskAScaleFactor;
				}
				if(maskForDarknessB!=null)
				{
					maskForDarknessB.localScale = Vector3.one * _lightRadius*maskBScaleFactor;
				}
			}
		}

		public Light pointLight;
		public MeshRenderer darkSurface;
		public MeshRenderer darkEdge;
		public Transform maskForDarknessA;
		public Transform maskForDarknessB;
		public float darkEdgeScaleFactor = 1f;
		public float maskAScaleFactor = 1f;
		public float maskBScaleFactor = 1f;
		public float lightRadiusFactor = 1f;
	}
	

}

/*
 * Darkens the scene and turns the light on as this object goes below set depths, with depth taken
 * as negative y.
 */
using UnityEngine;

namespace QualaVik
{
	public class LightAndDarkSwitch : MonoBehaviour {
		
		public LightAndDark lightAndDark;
		private float endDarkness;

		[Header("Light setting")]
		public float turnOnLightAt = 500f;
		
		[Header("Dark setting")]
		public float darknessStartFade = 400f;
		public float darknessEndFade = 600f;

		void Awake()
		{
			// The alpha set in the inspector becomes the target darkness, and the scene starts
			// with the light off and no darkness.
			endDarkness = lightAndDark.Darkness;
			lightAndDark.LightOn = false;
			lightAndDark.Darkness = 0;
		}

		// Update is called once per frame
		void Update () {
			if(transform.position.y < darknessStartFade*-1f && transform.position.y > darknessEndFade*-1)
			{
				// Inside the fade band, darkness follows depth. At y = -500 the fraction is (500 -
				// 400) / 200 = 0.5, giving half the target. Outside the band darkness keeps its
				// last value.
				lightAndDark.Darkness = Mathf.Lerp(0, endDarkness, 
				                                             (transform.position.y*-1f-darknessStartFade)/(darknessEndFade-darknessStartFade));
			}
			if(!lightAndDark.LightOn)
			{
				// Once on, the light is never turned off here.
				if(transform.position.y < turnOnLightAt*-1f)
				{
					lightAndDark.LightOn = true;
				}
			}
		}
	}
}

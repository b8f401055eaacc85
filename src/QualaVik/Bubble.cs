/*
 * Holds a bubble's air amount, air bound constants and an audio clip.
 */
using UnityEngine;

namespace QualaVik
{
	public class Bubble : MonoBehaviour
	{
		public const float AIRMIN = 0.1f; 
		public const float AIRMAX = 2f; 
		public float air = 1f;
		public AudioClip audioClip;
	}
}

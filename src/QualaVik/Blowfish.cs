/*
 * Switches the animator's "isActive" flag and swaps the circle collider's radius between its idle
 * and active sizes. Activate relies on the components cached in Start.
 */
using UnityEngine;

namespace QualaVik
{
	public class Blowfish : MonoBehaviour
	{
		public Detect detectZone;
		Animator _anim;
		CircleCollider2D _cc2d;
		
		[Range(0.05f, 3f)]
		public float idleColliderRadius = 0.5f;
		[Range(0.05f, 3f)]			
		public float activeColliderRadius = 3f;
		
		// Use this for initialization
		void Start()
		{
			_anim = GetComponent<Animator>();
			_cc2d = GetComponent<CircleCollider2D>();
		}
		
		void Activate(bool activate)
		{
			_anim.SetBool("isActive", activate);
			// With the default values, activating grows the radius from 0.5 to 3.
			_cc2d.radius = activate ? activeColliderRadius : idleColliderRadius;
		}
	}

}

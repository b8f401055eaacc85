/*
 * A patrolling enemy that, when told to escape, faces away from the threat and moves along x at
 * escapeSpeed. It destroys itself once it is 50 units from the threat. LeavePatrol detaches it
 * from its patrol parent.
 */
using UnityEngine;
using System.Collections;

namespace QualaVik
{
	public class Nautilus : PatrollingEnemy
	{

		private bool isEscaping;
		private Vector3 escapeDirection;
		private Transform escapeTarget;

		[Range(2f, 20f)]
		public float escapeSpeed = 10f;

		IEnumerator CheckDistance()
		{
			// The distance is checked every 3 seconds, so at speed 10 the nautilus can go up to 30
			// units past the 50-unit mark.
			while(Vector3.Distance(transform.position, escapeTarget.position) < 50f)
			{
				yield return new WaitForSeconds(3f);
			}
			
			Destroy(this.gameObject);
		}

		void Update()
		{
			if(isEscaping)
				transform.position += escapeDirection * Time.deltaTime;
		}

		public override void LeavePatrol()
		{
			// Remove boundaries
			transform.parent = transform.parent.parent;
			
			Destroy(backAndForth.gameObject);
		}

		public void EscapeFrom(Transform other)
		{
			// Escape away from the other
			if(other.position.x > transform.position.x)
			{
				MoveLeft();
				escapeDirection = Vector3.left * escapeSpeed;
			}
			else
			{
				MoveRight();
				escapeDirection = Vector3.right * escapeSpeed;
			}

			isEscaping = true;
			escapeTarget = other;

			StartCoroutine(CheckDistance());
		}

		public override void MoveLeft()
		{
			transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		}

		public override void MoveRight()
		{
			transform.rotation = Quaternion.identity;
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			if( other.CompareTag("Shell-Nautilus") )
			{
				Destroy(other.gameObject);
			}
		}
	}
}

/*
 * Moves a patrolling enemy back and forth between the positions of two transforms, adding a
 * vertical bob from an animation curve and pausing at each end. Start fixes the endpoints, the
 * starting point from betweenAandB, and the direction. Each Update recomputes progress, reverses
 * at an end and tells the enemy which way it now faces. It then either counts down the pause or
 * advances the point. When the enemy is gone, this object destroys itself.
 */
using UnityEngine;

namespace QualaVik
{
	public class BackAndForth : MonoBehaviour
	{
		public float speed = 5f;
		public PatrollingEnemy patrollingEnemy;

		public Transform left;
		public Transform right;
		public bool moveToRight;

		private Vector3 direction;


		private Vector3 a;
		private Vector3 b;
		
	
		[Range(0, 1)]
		public float betweenAandB = 0.5f;



		[Range(0, 10)]
		public float stopAtLeftFor = 0.1f;

		[Range(0, 10)]
		public float stopAtRightFor = 0.1f;

		public AnimationCurve upAndDown = new AnimationCurve();
		[Range(1, 5)]
		public float repeatUpAndDown = 1f;

		private Vector3 beforeOffset;
		private float _time;
		// Use this for initialization
		void Start()
		{
			a = left.position;
			b = right.position;

			beforeOffset = Vector3.Lerp(a, b, betweenAandB);

			direction = (b - a);
			direction.Normalize();

			_time = 0f;
			if (moveToRight == false)
			{
				direction *= -1f;
			}
				
		}
		
		// Update is called once per frame
		void Update()
		{
			if (patrollingEnemy == null)
			{
				Destroy(gameObject);
				return;
			}

			// Progress from a; for example, with a at x=0, b at x=10 and the point at x=4, this
			// gives 0.4.
			betweenAandB = (Vector3.Distance(a, beforeOffset) / Vector3.Distance(a, b));

			// Fires once the point has gone past the end it is heading to, because the vector from
			// that end then points along direction and the dot is about 1. At exactly the end, the
			// zero vector normalizes to zero and does not fire.
			if ((Mathf.Approximately(Vector3.Dot((beforeOffset - b).normalized, direction), 1f) && moveToRight) ||
				(Mathf.Approximately(Vector3.Dot((beforeOffset - a).normalized, direction), 1f) && !moveToRight))
			{
				direction *= -1f;
				moveToRight = !moveToRight;

				if (moveToRight)
				{
					patrollingEnemy.MoveRight();
					_time = stopAtLeftFor;
				}
				else
				{
					patrollingEnemy.MoveLeft();
					_time = stopAtRightFor;
				}
			}

			
			
			if (_time > 0)
			{
				_time -= Time.deltaTime;
			}
			else
			{
				beforeOffset += direction * speed * Time.deltaTime;
				// The curve is sampled at progress times repeatUpAndDown, so a value of 2 runs the
				// curve over keys 0 to 2 across the span.
				patrollingEnemy.transform.position = new Vector3(beforeOffset.x, beforeOffset.y + upAndDown.Evaluate((betweenAandB * repeatUpAndDown)), beforeOffset.z);
			}
				
		}


	}
}

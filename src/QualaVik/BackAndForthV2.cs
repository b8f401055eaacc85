/*
 * Patrols an enemy back and forth along x around this object's own position, with the same end
 * detection, pauses and curve bob as the two-transform version. Start places the ends leftX to the
 * left and rightX to the right. It starts the point at betweenAandB and also tells the enemy its
 * first facing. Each Update reverses at an end and then either waits out the pause or advances,
 * bobbing the enemy vertically. This object destroys itself once the enemy is gone.
 */
using UnityEngine;

namespace QualaVik
{
	public class BackAndForthV2 : MonoBehaviour
	{
		public PatrollingEnemy patrollingEnemy;
		public float speed = 5f;
		public bool moveToRight;

		private Vector3 direction;


		private Vector3 a;
		private Vector3 b;
		
	
		
		[Range(0, 1)]
		public float betweenAandB = 0.5f;

		[Range(0, 10)]
		public float leftX = 5f;

		[Range(0, 10)]
		public float rightX = 5f;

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
			// For example, at x=3 with leftX and rightX both 5, a is at -2 and b is at 8;
			// betweenAandB 0.5 starts the point at x=3.
			a = transform.position + Vector3.right * -1f * leftX;
			b = transform.position + Vector3.right * rightX  * 1f;

			beforeOffset = Vector3.Lerp(a, b, betweenAandB);
			
			direction = (b - a);
			direction.Normalize();

			_time = 0f;
			if (moveToRight == false)
			{
				direction *= -1f;
			}

			// Sets the enemy's facing before the first move, so it matches the direction chosen
			// above.
			if (moveToRight)
			{
				patrollingEnemy.MoveRight();
			}
			else
			{
				patrollingEnemy.MoveLeft();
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

			betweenAandB = (Vector3.Distance(a, beforeOffset) / Vector3.Distance(a, b));
			
			if ((Mathf.Approximately(Vector3.Dot((beforeOffset - b).normalized, direction), 1f) && moveToRight) ||
			    (Mathf.Approximately(Vector3.Dot((beforeOffset - a).normalized, direction), 1f) && !moveToRight))
			{
				direction *= -1f;
				moveToRight = !moveToRight;

				if (moveToRight)
				{
					patrollingEnemy.MoveRight();
					// Turning right means the left end was reached, so the pause uses
					// stopAtLeftFor.
					_time = stopAtLeftFor;
				}
				else
				{
					patrollingEnemy.MoveLeft();
					_time = stopAtRightFor;
				}
			}

			
			
			// While the pause runs, the enemy's position is not updated.
			if (_time > 0)
			{
				_time -= Time.deltaTime;
			}
			else
			{
				beforeOffset += direction * speed * Time.deltaTime;
				// Only the y gets the curve offset; the path itself stays at the y where this
				// object started.
				patrollingEnemy.transform.position = new Vector3(beforeOffset.x, beforeOffset.y + upAndDown.Evaluate((betweenAandB * repeatUpAndDown)), beforeOffset.z);
			}
				
		}
	}
}

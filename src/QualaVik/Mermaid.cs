using UnityEngine;
using System.Collections.Generic;

namespace QualaVik
{
	/// <summary>
	/// Each frame, every collider on the convert layers within effectRadius whose tag is mapped in
	/// tagAndFormation is replaced by that tag's shell prefab.
	/// </summary>
	public class Mermaid : MonoBehaviour
	{

		[System.Serializable]
		public class ShellFormation
		{
			[Header("Standard Enemy")]
			public Transform crab;
			public Transform jellyfish;
			public Transform mine;
			public Transform squid;
			public Transform stingRay;
			public Transform turtle;
			public Transform urchin;
			public Transform blowfish;

			[Header("Jurassic Enemy")]
			public Transform jurassicCrab;
			public Transform jurassicJellyfish;
			public Transform megaMine;
			public Transform jurassicSquid;
			public Transform jurassicRay;
			public Transform jurassicTurtle;
			public Transform jurassicUrchin;

			[Header("Sticky Enemy")]
			public Transform stickyUrchin;
			public Transform stickyJellyfish;
			public Transform stickyCrab;
			public Transform stickyRay;

			[Header("Patrolling Enemy")]
			public Transform nautilus;
			public Transform shark;
			public Transform eel;
			public Transform dunklesteous;
		}
		
		public ShellFormation shellFormation;

		private Dictionary<string, Transform> tagAndFormation;

		public LayerMask convertLayer = 1 << 8;
		public float effectRadius = 2f;

		void Start()
		{
			// Keys must match the enemy tags exactly; an unmapped tag is skipped, and a repeated
			// key would make Add throw here in Start.
			tagAndFormation = new Dictionary<string, Transform>();

			// Enemy tag (from component) is on the left, actual enemy is next to it
			tagAndFormation.Add("Crab", shellFormation.crab);
			tagAndFormation.Add("Jellyfish", shellFormation.jellyfish);
			tagAndFormation.Add("Mine", shellFormation.mine);
			tagAndFormation.Add("Squid", shellFormation.squid);
			tagAndFormation.Add("Sting Ray", shellFormation.stingRay);
			tagAndFormation.Add("Turtle", shellFormation.turtle);
			tagAndFormation.Add("Urchin", shellFormation.urchin);
			tagAndFormation.Add("Blowfish", shellFormation.blowfish);
			
			tagAndFormation.Add("Jurassic Turtle", shellFormation.jurassicTurtle);
			tagAndFormation.Add("Jurassic Crab", shellFormation.jurassicCrab);
			tagAndFormation.Add("Jurassic Jellyfish", shellFormation.jurassicJellyfish);
			tagAndFormation.Add("Jurassic Ray", shellFormation.jurassicRay);
			tagAndFormation.Add("Jurassic Urchin", shellFormation.jurassicUrchin);
			tagAndFormation.Add("Jurassic Squid", shellFormation.jurassicSquid);
			tagAndFormation.Add("Mega Mine", shellFormation.megaMine);

			tagAndFormation.Add("Sticky Urchin", shellFormation.stickyUrchin);
			tagAndFormation.Add("Sticky Jellyfish", shellFormation.stickyJellyfish);
			tagAndFormation.Add("Sticky Crab", shellFormation.stickyCrab);
			tagAndFormation.Add("Sticky Ray", shellFormation.stickyRay);

			tagAndFormation.Add("Nautilus", shellFormation.nautilus);
			tagAndFormation.Add("Shark", shellFormation.shark);
			tagAndFormation.Add("Wolf Eel", shellFormation.eel);
			tagAndFormation.Add("Dunklesteous", shellFormation.dunklesteous);
		}
		
		void Update()
		{
			// Find all object in this area
			Collider2D[] allCollider2D = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), effectRadius, convertLayer);

			foreach (Collider2D other in allCollider2D)
			{
				// Convert to Shell
				ConvertToShell(other);
			}
		}

		void ConvertToShell(Collider2D other)
		{
			if (!tagAndFormation.ContainsKey(other.tag)) //if we don't have the enemy, don't convert him into the shell
				return;

			// The shell takes the enemy's position and rotation, so a flipped enemy leaves a
			// flipped shell.
			Transform newShell = Instantiate(tagAndFormation[other.tag], other.transform.position, other.transform.rotation) as Transform;

			// if the thing we are destroying is a PatrollingEnemy, take it off its patrol first
			if(other.transform.GetComponent<PatrollingEnemy>() != null)
			{
				other.transform.GetComponent<PatrollingEnemy>().LeavePatrol();
			}

			// if the thing we are destroying is from an enemy spawner, then the new shell we've created should be a child to the spawner
			newShell.parent = other.transform.parent;
			Destroy(other.gameObject);
		}

		void OnDrawGizmos()
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawWireSphere(transform.position, effectRadius);
		}
	}
}

/*
 * Each frame, pulls colliders on magnetLayer within magnetArea toward this object by giving each
 * one a MoveToward aimed here. It then moves each one to layer 0, so later frames skip it while
 * the mask leaves out layer 0.
 */
using UnityEngine;

namespace QualaVik
{
public class ShellMagnet : MonoBehaviour
{
	public LayerMask magnetLayer = 1<<8;

	public float magnetArea = 2f;
	public float magnetForce = 10f;

	void Update()
	{
		Collider2D [] cols = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), magnetArea, magnetLayer);

		foreach(var c in cols)
		{
			var p = c.GetComponent<MoveToward>();
			if(p == null) p = c.gameObject.AddComponent<MoveToward>();
			p.enabled = true;
			p.target = transform;
			p.speed = magnetForce;
			p.gameObject.layer = 0;
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, magnetArea);
	}
}
}

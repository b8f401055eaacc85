/*
 * On start, spawns uncertainObject as a child of this spawner with probability chance. Also draws
 * gizmos showing the radius and a bar filled in proportion to chance.
 */
#region Namespace
using UnityEngine;

#endregion

namespace QualaVik {


public class UncertaintySpawner : MonoBehaviour {

	public float radius = 2.0f;
	public float chance = 0.5f;
	public static readonly Vector3 bar = new Vector3(2, 0.25f, 0.1f);
	public Color drawColor;
	public GameObject uncertainObject;

	void Start() {
		// Spawned things are children of the spawner, so they go with their block.
		if (Check())
			(Instantiate(uncertainObject, transform.position, Quaternion.identity) as GameObject).transform.parent = transform;
	}

	bool Check() {
		// A roll above chance fails, so a chance of 1 or more always spawns.
		if (Random.Range(0.0f, 1.0f) > chance)
			return false;
		return true;
	}

	void OnDrawGizmos() {
		Gizmos.color = drawColor;
		Gizmos.DrawWireSphere(transform.position, radius);
		Gizmos.DrawWireCube(transform.position + Vector3.down * (radius + 0.25f), bar);
		Gizmos.color = new Color(drawColor.r, drawColor.g, drawColor.b, drawColor.a / 2);
		// The filled part is bar.x times chance wide and is shifted to start at the bar's left
		// edge.
		Gizmos.DrawCube(
			transform.position 
			+ Vector3.down * (radius + 0.25f) 
			+ Vector3.left * (bar.x * ((1 - chance) / 2)), 
			new Vector3(bar.x * chance, bar.y, bar.z));
	}

}

}

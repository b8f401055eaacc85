#region using directives

using System.Collections;
using UnityEngine;
using QualaVik;

#endregion

/// <summary>
/// PM Particle Killer is in charge of destroying the finished particle effects.
/// </summary>
public class PM_ParticleKiller : MonoBehaviour {

	#region privates

	#region vars

	ParticleSystem _ps;

	#endregion

	#region events

	void Start () {
		_ps = particleSystem;
		// Deactivation stops coroutines, so polling restarts each time Start is sent on reuse.
		StartCoroutine(CheckDistance());
	}

	/// <summary>
	/// Polls every 3 seconds, so a finished effect can stay active up to 3 seconds before returning
	/// to the pool.
	/// </summary>
	IEnumerator CheckDistance () {
		while (_ps.IsAlive()) {
			yield return new WaitForSeconds(3.0f);
		}
		PM.instance.Destroy(gameObject);
	}

	#endregion

	#endregion

}

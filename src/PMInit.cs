/*
 * Builds the PM singleton's pools from inspector settings and adds keyboard tests. Start makes a
 * particle pool whose new objects are parented under this transform and get PM_ParticleKiller,
 * plus a plain pool for each poolSetup entry. Update uses the pm field that Start sets.
 */
#region using directives

using QualaVik;
using UnityEngine;

#endregion

/// <summary>
/// PM Init sets up the Particle Manager.
/// Set parameters in the inspector. This is a prototype.
/// </summary>
public class PMInit : MonoBehaviour {

	#region public

	#region vars

	public PoolSetup particleSetup;
	public PoolSetup[] poolSetup;

	#endregion

	#region events

	void Start () {
		pm = PM.instance;
		PM.VoidFunction moveToParent = delegate (GameObject obj) {
			obj.transform.parent = transform;
		};
		PM.VoidFunction setKiller = delegate (GameObject obj) {
			obj.AddComponent<PM_ParticleKiller>();
		};

		// The two delegates are combined, so each newly created particle is reparented and then
		// gets a PM_ParticleKiller.
		PM.Pool p = pm.CreatePool(
			particleSetup.poolName,
			particleSetup.prefab,
			particleSetup.initialCapacity,
			particleSetup.step,
			moveToParent + setKiller);

		// Returns true once the particle system has stopped, which lets KillAllKillable return the
		// effect to the pool.
		PM.BoolFunction destroyParticles = delegate (GameObject obj) {
			return !obj.particleSystem.IsAlive();
		};
		p.CanDestroy = destroyParticles;

		for (int i = 0; i < poolSetup.Length; ++i) {
			pm.CreatePool(
				poolSetup[i].poolName,
				poolSetup[i].prefab,
				poolSetup[i].initialCapacity,
				poolSetup[i].step,
				moveToParent);
		}
	}

	#endregion

	#region

	void Update () {
		if(Input.GetKeyDown(KeyCode.Keypad0)) {
            pm.Instantiate(particleSetup.poolName, RandomPosition(), Quaternion.identity);
        }
        if(Input.GetKeyDown(KeyCode.Keypad1)) {
            // Keypad1 frees idle particle objects in whole multiples of step, while keeping at
            // least initialCapacity.
            pm[particleSetup.poolName].Shrink();
        }
	}
	#endregion

	#endregion


	#region private

	#region

	[System.Serializable]
	public class PoolSetup {
		public GameObject prefab;
		public string poolName = string.Empty;
		public int initialCapacity = 10;
		public int step = 5;
	}
	#endregion

	#region vars
	PM pm;
	#endregion

	#region

	Vector3 RandomPosition () {
		return new Vector3(
			Random.Range(-10.0f, 10.0f),
			Random.Range(-10.0f, 10.0f),
			Random.Range(-10.0f, 10.0f));

	}

	#endregion

	#endregion


}

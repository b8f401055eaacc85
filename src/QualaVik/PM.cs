#region using directives

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

namespace QualaVik {

#region

/// <summary>
/// Particle Manager
/// </summary>
public class PM {

	#region delegates

	public delegate void VoidFunction (GameObject obj);
	public delegate bool BoolFunction (GameObject obj);

	#endregion

	#region pool class

	/// <summary>
	/// Every created object stays in all. Inactive ones are also queued in available, so active
	/// members are all minus available.
	/// </summary>
	public class Pool {

		GameObject _prefab;
		VoidFunction _onRawInstantiate;
		VoidFunction _onPoolInstantiate;
		VoidFunction _onDestroy;
		BoolFunction _canDestroy;
		Queue<GameObject> available;
		List<GameObject> all;
		int _initCapacity = 10;
		int _step = 5;

		//==================================================
		// PURPOSE: Constructor.
		//==================================================
		public Pool (GameObject prefab, int initialCapacity,
			int step, VoidFunction onRawInstantiate) {
			_prefab = prefab;
			// Non-positive capacity or step falls back to referenceNumber (5).
			_initCapacity = initialCapacity <= 0 ? referenceNumber : initialCapacity;
			_step = step <= 0 ? referenceNumber : step;
			_onRawInstantiate = onRawInstantiate;
			
			_onPoolInstantiate = delegate (GameObject obj) { /* Do nothing. */ };
			_onDestroy = delegate (GameObject obj) { /* Do nothing */ };
			_canDestroy = null;

			available = new Queue<GameObject>();
			all = new List<GameObject>();
			// The initial objects are created up front and start inactive.
			Grow(_initCapacity);
		}

		//==================================================
		// GET
		//==================================================
		public static int referenceNumber {get {return 5;}}

		public int size {get {return all.Count;}}
		public int activeCount {get {return all.Count - available.Count;}}
		public int availableCount {get {return available.Count;}}

		//==================================================
		// PURPOSE: Converts an object from the pool to the
		// 			inactive state and puts it to the back 
		//			of the queue.
		//==================================================
		public bool Kill (GameObject obj) {
			// Returns false for objects already returned or not made by this pool, so a second
			// Kill never queues one twice.
			if (!available.Contains(obj) && all.Contains(obj)) {
				// The hook and the OnDestroy message run while the object is still active. It is
				// deactivated last.
				if (_onDestroy != null)
					_onDestroy(obj);
				available.Enqueue(obj);
				obj.SendMessage("OnDestroy", SendMessageOptions.DontRequireReceiver);
				Activate(obj, false);
				return true;
			}
			return false;
		}

		//==================================================
		// PURPOSE: Causes all ACTIVE pool members to be 
		//			returned to the pool.
		//==================================================
		public void KillAll () {
			// Kill ignores members already in the queue, so only active ones are affected.
			foreach (GameObject obj in all)
				Kill(obj);
		}

		//==================================================
		// PURPOSE: Returns every member that passes all
		//			CanDestroy tests to the pool.
		//==================================================
		public void KillAllKillable () {
			if (_canDestroy != null) {
				// The multicast delegate is split because invoking it directly yields only the
				// last test's result. Every test must pass.
				System.Delegate[] delegates = _canDestroy.GetInvocationList();
				BoolFunction[] functions = new BoolFunction[delegates.Length];
				bool kill = true;
				for (int i = 0; i < functions.Length; ++i)
					functions[i] = (BoolFunction)delegates[i];
				// Tests also run on inactive members, which Kill then ignores.
				foreach (GameObject obj in all) {
					kill = true;
					for (int i = 0; i < functions.Length && kill; ++i) {
						kill = kill && functions[i](obj);
					}
					if (kill) {
						Kill(obj);
					}
				}
			}
		}

		//==================================================
		// PURPOSE: Takes out an object off the queue and
		// 			activates it.
		//==================================================
		public GameObject Make (Vector3 position, Quaternion rotation) {
			// An empty queue first reclaims members that pass CanDestroy, and only grows by _step
			// if none were reclaimed.
			if (availableCount == 0) {
				KillAllKillable();
				if (availableCount == 0) {
					Grow(_step); 
				}
			}
			// FIFO, so the longest-idle object is reused first.
			GameObject obj = available.Dequeue();
			Activate(obj, true);
			Transform trans = obj.transform;
			trans.position = position;
			trans.rotation = rotation;
			// Unity runs Awake and Start only once per component, so reuse sends them again.
			// Receivers must tolerate repeat calls.
			obj.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
			obj.SendMessage("Start", SendMessageOptions.DontRequireReceiver);

			if (_onPoolInstantiate != null)
				_onPoolInstantiate(obj);

			return obj;
		}

		//==================================================
		// Use CleanNull to cleanly remove garbages.
		//==================================================
		public void CleanNull () {
			// Unity's overloaded == treats destroyed objects as null. Both lists are filtered.
			all.RemoveAll(obj => { return obj == null; });
			available = new Queue<GameObject>(available.Where(obj => { return obj != null; }));
		}

		//==================================================
		// PURPOSE: Runs a function for all in the pool.
		//==================================================
		public Pool RunForAll (VoidFunction vf) {
			foreach (GameObject obj in all)
				vf(obj);
			return this;
		}

		#region

		//==================================================
		// PURPOSE: Called after instantiated from the pool.
		//==================================================
		public VoidFunction OnPoolInstantiate {
			get {return _onPoolInstantiate;}
			set {_onPoolInstantiate = value;}
		}

		//==================================================
		// PURPOSE: Called after destroyed but before
		//			deactivated.
		//==================================================
		public VoidFunction OnDestroy {
			get {return _onDestroy;}
			set {_onDestroy = value;}
		}

		//==================================================
		// PURPOSE: Called after instantiation where the
		//			object is created.
		//==================================================
		public VoidFunction OnRawInstantiate {
			get {return _onRawInstantiate;}
			set {_onRawInstantiate = value;}
		}

		//==================================================
		// PURPOSE: A list of tests. Every functions
		//			associated with this must return true
		//			before the GameObject can be destroyed.
		//			This is limited to KillAllKillable method.
		//==================================================
		public BoolFunction CanDestroy {
			get {return _canDestroy;}
			set {_canDestroy = value;}
		}

		#endregion

		#region

		void Grow (int count) {
			for (int i = 0; i < count; ++i) {
				// _onRawInstantiate runs once per created object, before it is deactivated.
				GameObject obj = Object.Instantiate(_prefab) as GameObject;
				if (_onRawInstantiate != null)
					_onRawInstantiate(obj);
				Activate(obj, false);
				available.Enqueue(obj);
				all.Add(obj);
			}
		}

		public int Shrink () {
			// Frees whole steps of idle objects but never drops size below _initCapacity. Size 22,
			// 13 idle, step 5, capacity 10 frees 10. Size 17, 12 idle frees 7.
			int free = availableCount / _step * _step;
			free = (size - free) < _initCapacity ? size - _initCapacity : free;
			
			// Destroys from the front of the idle queue.
			while (--free >= 0) {
				GameObject temp = available.Dequeue();
				all.Remove(temp);
				Object.Destroy(temp);
			}
			return size;
		}

		void Activate (GameObject obj, bool b) {
			obj.SetActive(b);
		}

		#endregion

	}

	#endregion

	#region privates
	
	//==================================================
	// PURPOSE: Default Constructor.
	//==================================================
	private PM () {
		library = new Dictionary<string, Pool>();
		tracker = new Dictionary<string, Pool>();

		_id = 0;
	}

	Dictionary<string, Pool> library;
	// Stores an ID of the GameObject and returns the Pool in which the
	// 	object was derived from.
	Dictionary<string, Pool> tracker;

	static PM _instance;
	int _id;

	#endregion

	#region public methods
	//==================================================
	// GET/SET
	//==================================================

	public static PM instance {
		get {
			// One shared instance, created on first access.
			if (_instance == null)
				_instance = new PM();
			return _instance;
		}
	}

	public Pool CreatePool (string key, GameObject g, int initialCapacity, int step) {
		return CreatePool(key, g, initialCapacity, step, null);
	}

	public Pool CreatePool (string key, GameObject g, int initialCapacity,
		int step, VoidFunction onInstantiate) {

		// An existing key returns null and leaves the existing pool untouched.
		if (HasPool(key))
			return null;

		library.Add(key, new Pool(g, initialCapacity, step, onInstantiate));
		return library[key];
	}

	public GameObject Instantiate (string key) {
		return Instantiate(key, Vector3.zero, Quaternion.identity);
	}

	//==================================================
	// PURPOSE: Request a GameObject from the specified
	//			pool. The key is the GameObject name.
	//==================================================
	public GameObject Instantiate (string key, Vector3 position, Quaternion rotation) {
		if (HasPool(key) == false)
			return null;

		GameObject obj = library[key].Make(position, rotation);
		// A reused object the pool reclaimed itself (KillAll, KillAllKillable) is still tracked
		// under its old name, which goes now.
		tracker.Remove(obj.name);
		// tracker is keyed by this name, so renaming a pooled object stops Destroy from finding
		// its pool.
		obj.name = key + "(Clone:" + (++_id) + ")";
		// A name left by an object destroyed while idle is taken over. Names must stay unique
		// among live objects after the counter wraps.
		tracker[obj.name] = library[key];
		if (_id > 10000) _id = 0;

		return obj;
	}

	public Pool Destroy (GameObject g) {
		return Destroy(g, true);
	}

	//==================================================
	// PURPOSE: Pass the GameObject to the
	//			pool where it is derived from to be 
	//			deactivated and reused. This can only work
	//			if the GameObject was instantiated from the
	//			PM.
	//==================================================

	/// <summary>
	/// Destroys the GameObject that was instantiated by the
	/// PM.
	/// </summary>
	/// <param name="g">G.</param>
	/// <param name="destroyIfNoPool">If set to <c>true</c> destroy if no pool.</param>
	public Pool Destroy (GameObject g, bool destroyIfNoPool) {
		// If Kill refuses, for example because the object is already idle, the entry stays and
		// null is returned.
		if (tracker.ContainsKey(g.name)) {
			Pool temp = tracker[g.name];
			if (temp.Kill(g)) {
				tracker.Remove(g.name);
				return temp;
			}
		} else if (destroyIfNoPool) {
			// Untracked objects are really destroyed only when destroyIfNoPool is true.
			Object.Destroy(g);
		}
		return null;
	}

	public bool HasPool (string key) {
		return library.ContainsKey(key);
	}

	public Pool this[string key] {
		// An unknown key yields null.
		get {return library.ContainsKey(key) ? library[key] : null;}
	}

	#endregion
}

#endregion

}

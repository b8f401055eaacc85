/*
 * Tracks one mission against the per-game StatTracker. Pressing A adds one to the mission's stat,
 * and the GUI shows current over target and whether the mission is complete.
 */
using UnityEngine;
using System;

namespace QualaVik
{
	public class MissionManager : MonoBehaviour {

		[System.Serializable]
		public class Mission
		{
			public string name;
			public string description;
			public string statName;
			public int target;

			public bool doInOneGame = true;

			public bool completed {
				get {
					return current >= target;
				}
			}

			/// <summary>
			/// Reading a stat that was never set returns 0 and adds it to the tracker.
			/// </summary>
			public int current {
				get {
					return StatTracker.OneGame[statName];
				}
			}
		}

		public Mission mission;

		void Update () {
			if(Input.GetKeyDown(KeyCode.A))
			{
				StatTracker.OneGame[mission.statName]++;
				Debug.Log(StatTracker.OneGame[mission.statName]);
			}

		}

		void OnGUI()
		{
			GUILayout.Label(mission.current + " / " + mission.target);
			GUILayout.Label(mission.completed ? "Completed!" : string.Empty);
		}
	}
}

/*
 * SceneSwitch draws four invisible GUI buttons, each loading a scene. StatTracker holds
 * string-keyed integer counters in two lazily created shared instances, one per game and one
 * lifetime, with methods that add a game's counts into the lifetime totals and move them to and
 * from PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace QualaVik
{
	public class SceneSwitch : MonoBehaviour {

		public string infoScene;
		public string previousScene;
		public string nextScene;
		public string menuScene;
		public GUISkin skin;
		public AudioClip buttonSound;
		public AudioClip glassTap;

		/// <summary>
		/// These sizes are read from Screen once, when the component wakes, so a later change in
		/// resolution or orientation is not picked up.
		/// </summary>
		private float w;
		private int h;
		
		private int w2; 
		private int h2;
		
		private float sw;
		private float sh;

		/// <summary>
		/// h, w2 and h2 use integer division, so a screen height of 1080 gives 135 for h and 120
		/// for the square small buttons. w is 62.5% of the width.
		/// </summary>
		void Awake(){
			w = Screen.width/1.6f;
			h = Screen.height/8;
			w2 = Screen.height/9;
			h2 = Screen.height/9;
			sw = Screen.width;
			sh = Screen.height;
		}

		void OnGUI(){
			GUI.skin = skin;
			// This button covers the top 1/1.2, about 83%, of the screen; the other three sit in
			// the strip below it.
			if(GUI.Button(new Rect(0, 0, sw, sh/1.2f), string.Empty))
			{
				Application.LoadLevel(infoScene);
			}
			
			if(GUI.Button(new Rect(sw/10 - w2/2, sh/1.085f-h2/2, w2, h2), string.Empty))
			{
				Application.LoadLevel(previousScene);
			}
			
			if(GUI.Button(new Rect(sw/1.1f - w2/2, sh/1.085f-h2/2, w2, h2), string.Empty))
			{
				Application.LoadLevel(nextScene);
			}
			
			if(GUI.Button(new Rect(sw/2 - w/2, sh/1.09f-h/2, w, h), string.Empty))
			{
				Application.LoadLevel(menuScene);
			}
		}
	}

	public class StatTracker
	{
		public static string[] property = new string[] {
			"A",
			"B",
			"C"
		};

		private static StatTracker _oneGameStat;
		
		private static StatTracker _lifeTimeStat;

		private Dictionary<string, int> stat;

		public static StatTracker OneGame {
			get {
				if(_oneGameStat == null)
				{
					_oneGameStat = new StatTracker();
				}
				return _oneGameStat;
			}
		}

		public static StatTracker LifeTime {
			get {
				if(_lifeTimeStat == null)
				{
					_lifeTimeStat = new StatTracker();
				}
				return _lifeTimeStat;
			}
		}

		public StatTracker ()
		{
			stat = new Dictionary<string, int>();
		}

		/// <summary>
		/// Reading a missing key stores and returns 0, so ++ on a new stat yields 1.
		/// </summary>
		public int this[string key] {
			get {
				if(!stat.ContainsKey(key))
				{
					stat.Add(key, 0);
				}
				return stat[key];
			}
			set {
				stat[key] = value;
			}
		}

		/// <summary>
		/// Fills the lifetime instance, not this one, for the keys in property only; a key missing
		/// from PlayerPrefs becomes 0.
		/// </summary>
		public void Load()
		{
			foreach(string key in property)
			{
				_lifeTimeStat[key] = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 0;
			}
		}

		/// <summary>
		/// Adds each per-game count to the lifetime total for the same key, leaving the per-game
		/// counts unchanged.
		/// </summary>
		public void SaveOneGame()
		{
			foreach(KeyValuePair<string, int> onegame in _oneGameStat.stat)
			{
				_lifeTimeStat[onegame.Key] += onegame.Value;
			}
		}

		public void SaveLifeTime()
		{
			foreach(KeyValuePair<string, int> lifetime in _lifeTimeStat.stat)
			{
				PlayerPrefs.SetInt(lifetime.Key, lifetime.Value);
			}
		}


	}
}

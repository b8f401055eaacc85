using UnityEngine;

namespace QualaVik
{
	public class GoToThisScene : MonoBehaviour {
	
		public string targetScene;
		public GUISkin skin;
		public AudioClip glassTap;

		/// <summary>
		/// A single invisible button that covers the whole screen turns any tap into a scene
		/// change.
		/// </summary>
		void OnGUI() {
			GUI.skin = skin;

			// If the user clicks anywhere
			if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height), string.Empty)) {
				// go to the level name written there
				Application.LoadLevel (targetScene);			
			}
		}
	}
}

/*
 * Gives typed, named access to saved game values. The lazily created singleton holds no state of
 * its own: every property reads or writes PlayerPrefs through PlayerPrefsX, so values persist
 * across scenes and runs. A key never written reads as 0 for numbers and null for StartGameWith.
 */
using UnityEngine;

namespace QualaVik
{
	public class GameDataManager {
		static GameDataManager _instance;

		public GameDataManager(){
		}

		/// <summary>
		/// Created on first access; later accesses return the same object.
		/// </summary>
		public static GameDataManager instance{
			get{
				if(_instance==null){
					_instance = new GameDataManager();
				}
				return _instance;
			}
		}

		public string StartGameWith{
			get{return PlayerPrefsX.StringData["startGameWith"];}
			set{PlayerPrefsX.StringData["startGameWith"] = value;}
		}
		
		public int ShellInBankPreGame{
			get{return PlayerPrefsX.Int["shellInBankPreGame"];}
			set{PlayerPrefsX.Int["shellInBankPreGame"] = value;}
		}
		
		public int ShellInBank{
			get{return PlayerPrefsX.Int["shellInBank"];}
			set{PlayerPrefsX.Int["shellInBank"] = value;}
		}
		
		public float MaximumDepthAchieved{
			get{return PlayerPrefsX.Float["maximumDepthAchieved"];}
			set{PlayerPrefsX.Float["maximumDepthAchieved"] = value;}
		}
		
		public float MaximumTimeAchieved{
			get{return PlayerPrefsX.Float["maximumTimeAchieved"];}
			set{PlayerPrefsX.Float["maximumTimeAchieved"] = value;}
		}

		public int sharkCage{
			get{return PlayerPrefsX.Int["sharkCage"];}
			set{PlayerPrefsX.Int["sharkCage"] = value;}
		}
		
		public int playerSelection{
			get{return PlayerPrefsX.Int["playerSelection"];}
			set{PlayerPrefsX.Int["playerSelection"] = value;}
		}
		/// <summary>
		/// Reads 0 until first written; InGameMenuAction raises it by 50 after each paid continue.
		/// </summary>
		public int ContinueFee{
			get{return PlayerPrefsX.Int["continueFee"];}
			set{PlayerPrefsX.Int["continueFee"] = value;}
		}
	}
}

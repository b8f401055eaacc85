/*
 * Wraps Unity PlayerPrefs in typed indexers, one static instance per type, so callers write
 * PlayerPrefsX.Int[key] and the like. Single values map to the matching PlayerPrefs call. Booleans
 * are stored as ints, with 0 for true and 1 for false. Arrays are stored as one string with the
 * items joined by newlines. Every getter checks HasKey first and returns a default for a missing
 * key: null, false, 0 or an empty array.
 */
using UnityEngine;

namespace QualaVik
{
/// ------------------------------------------------------------------------------------------------
/// <summary>
/// Serializeable data to playerprefs
/// </summary>
// -------------------------------------------------------------------------------------------------
public class PlayerPrefsX
{
	// useful for saving string
	public class StringDataClass
	{
		public string this[string key]
		{
			get {
				if(HasKey(key)) {
					return PlayerPrefs.GetString(key);
				}
				return null;
			}
			set {
				PlayerPrefs.SetString(key,value);
			}
		}
	}
	/// <summary>
	/// A missing key reads as null here, while the numeric wrappers return 0.
	/// </summary>
	public static StringDataClass StringData = new StringDataClass();

	// useful for saving array of booleans
	public class BoolArrayData
	{
		public bool[] this[string key]
		{
			get {
				if(HasKey(key)) {
					var tokens = PlayerPrefs.GetString(key).Split ('\n');
					var value = new bool[tokens.Length];
					for(int i=0; i<tokens.Length;i++)
					{
						// Any token other than "0" reads as false, matching the inverted encoding
						// the setter writes.
						value[i] = (tokens[i] == "0") ? true : false;
					}
					return value;
				}
				return new bool[0];
			}
			set {
				// An empty array writes nothing, so any array stored earlier under the key stays
				// in place.
				if(value.Length>0)
				{
					string[] tokens = new string[value.Length];
					for(int i=0; i<value.Length;i++)
					{
						tokens[i] = value[i] ? "0":"1";
					}
					PlayerPrefs.SetString (key,string.Join ("\n", tokens));
				}
			}
		}
	}
	public static BoolArrayData BoolArray = new BoolArrayData();

	// useful for saving boolean
	public class BoolData
	{
		public bool this[string key]
		{
			get	{
				if(HasKey(key)) {					
					return (PlayerPrefs.GetInt(key) == 0) ? true:false; //0 = true. Reverse the logic.
				}
				return false;
			}
			set {
				PlayerPrefs.SetInt(key, value ? 0:1); //0 = true. Reverse the logic.
			}
		}
	}
	public static BoolData Bool = new BoolData();
	

	// useful for saving integer
	public class IntData
	{
		public int this[string key]
		{
			get {
				if(HasKey(key)) {
					return PlayerPrefs.GetInt(key);
				}
				return 0;
			}
			set {
				PlayerPrefs.SetInt(key,value);
			}
		}
	}
	public static IntData Int = new IntData();

	// useful for saving array of integer
	public class IntArrayData
	{
		public int[] this[string key]
		{
			get {
				if(HasKey(key)) {
					var tokens = PlayerPrefs.GetString(key).Split ('\n');
					var value = new int[tokens.Length];
					for(int i=0; i<tokens.Length;i++)
					{
						// int.Parse throws on a token that is not a whole number.
						value[i] = int.Parse (tokens[i]);
					}
					return value;
				}
				return new int[0];
			}
			set {
				// Same empty-array rule as BoolArrayData: nothing is written.
				if (value.Length > 0) {
					string[] tokens = new string[value.Length];
					for (int i=0; i<value.Length; i++) {
						tokens [i] = value[i].ToString ();
					}
					PlayerPrefs.SetString (key, string.Join ("\n", tokens));
				}
			}
		}
	}
	public static IntArrayData IntArray = new IntArrayData();

	//useful for saving float
	public class FloatData
	{
		public float this[string key]
		{
			get {
				if(HasKey(key)) {
					return PlayerPrefs.GetFloat(key);
				}
				return 0;
			}
			set {
				PlayerPrefs.SetFloat(key,value);
			}
		}
	}
	public static FloatData Float = new FloatData();

	// useful for saving array of float
	public class FloatArrayData
	{
		public float[] this[string key]
		{
			get {
				if(HasKey(key)) {
					var tokens = PlayerPrefs.GetString(key).Split ('\n');
					var value = new float[tokens.Length];
					for(int i=0; i<tokens.Length;i++)
					{
						value[i] = float.Parse (tokens[i]);
					}
					return value;
				}
				return new float[0];
			}
			set {
				// Same empty-array rule as BoolArrayData: nothing is written.
				if (value.Length > 0) {
					string[] tokens = new string[value.Length];
					for (int i=0; i<value.Length; i++) {
						tokens [i] = value[i].ToString ();
					}
					PlayerPrefs.SetString (key, string.Join ("\n", tokens));
				}
			}
		}
	}
	public static FloatArrayData FloatArray = new FloatArrayData();

	//Shortcut to HasKey()
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}
}
}

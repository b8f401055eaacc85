// Replacement of the GameAnalytics SDK: the types GA_User uses. Items are kept in a queue the host
// can read; nothing is sent, as there is no analytics server here.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}
}

public static class GA_Submit
{
	public enum CategoryType { GA_User }
}

public static class GA_Queue
{
	/// <summary>The queued items with their category (host-facing).</summary>
	public static readonly List<KeyValuePair<Hashtable, GA_Submit.CategoryType>> Items = new List<KeyValuePair<Hashtable, GA_Submit.CategoryType>>();

	public static void AddItem(Hashtable parameters, GA_Submit.CategoryType type, bool stack)
	{
		Items.Add(new KeyValuePair<Hashtable, GA_Submit.CategoryType>(parameters, type));
	}
}

public static class GA_ServerFieldTypes
{
	public enum FieldType
	{
		Gender, Birth_year, Friend_Count, Ios_id, Android_id, Platform, Device, Os, OsVersion, Sdk,
		InstallPublisher, InstallSite, InstallCampaign, InstallAdgroup, InstallAd, InstallKeyword, FacebookID, AndroidAdID
	}

	// Server field names of our own choosing: the field type's name in lower case.
	public static readonly Dictionary<FieldType, string> Fields = Names();

	static Dictionary<FieldType, string> Names()
	{
		Dictionary<FieldType, string> names = new Dictionary<FieldType, string>();
		foreach (FieldType type in System.Enum.GetValues(typeof(FieldType)))
			names[type] = type.ToString().ToLowerInvariant();
		return names;
	}
}

/*
 * Builds an analytics record for a new user as a Hashtable keyed by server field names, then
 * queues it. Each of the three NewUser overloads passes its values to one private builder and
 * fills the rest with null. The builder adds only values that are set: gender only for Male or
 * Female, birth year only when it is non-null and nonzero, and every other field when it is not
 * null. If nothing was added, it logs a warning and queues nothing; otherwise it hands the table
 * to GA_Queue under the user category.
 */
using UnityEngine;
using System.Collections;

public class GA_User
{
	
	/// <summary>
	/// Unknown adds no gender field to the record.
	/// </summary>
	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2
    };
	
	public GA_User()
	{
		
	}
	
	/// <summary>
	/// For example, NewUser(Gender.Unknown, null, null) adds no fields, so it only logs the
	/// warning.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count)
	{
		CreateNewUser(gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
	}
	
	/// <summary>
	/// The install, campaign and facebookID fields are passed as null, so this overload never sends
	/// them.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string android_adID)
	{
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null, null, null, null, null, null, null, android_adID);
	}
	
	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, installPublisher, installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID);
	}
	
	private void CreateNewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		Hashtable newUser = new Hashtable();
		
		// Gender is stored as the char 'M' or 'F', while the numeric fields are stored as strings.
		if(gender == Gender.Male)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
		else if(gender == Gender.Female)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
		
		
		// A birth year of 0 is treated as absent, but a friend_count of 0 is still sent.
		if( (birth_year != null && birth_year.Value != 0) )
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
			
		if(friend_count != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
		
		
		if(ios_id != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);
			
		if(android_id != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);
			
		if(platform != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform);
			
		if(device != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device);
			
		if(os != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os);
			
		if(osVersion != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion);
			
		if(sdk != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);
			
		if(installPublisher != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);
			
		if(installSite != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);
			
		if(installCampaign != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);
			
		if(installAdgroup != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);
			
		if(installAd != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);
			
		if(installKeyword != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);
			
		if(facebookID != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);
			
		if(android_adID != null)
			newUser.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);
		
		// For example, Male with every other value null gives a count of 1, so the event is
		// queued.
		int fieldCount = newUser.Count;
		if(fieldCount == 0)
		{
			GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
			return;
		}
		
		GA_Queue.AddItem(newUser, GA_Submit.CategoryType.GA_User, false);
	}
}

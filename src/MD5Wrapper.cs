/*
 * Returns the MD5 hash of the string's UTF-8 bytes as lowercase hex text.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

[NotRenamed]
[NotConverted]
public static class MD5Wrapper
{
	[NotRenamed]
	public static string Md5Sum(string strToEncrypt)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] inputBytes = encoding.GetBytes(strToEncrypt);
		
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(inputBytes);
		
		string hashString = string.Empty;
		for(int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte gives two hex digits; for example, 10 becomes "a" and is padded to "0a",
			// so 16 bytes give 32 characters.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(32, '0');
	}
}

// Stand-in for the third-party EncryptedPlayerPrefs wrapper: stores each value through PlayerPrefs under the caller's key,
// with a signature (MD5 of type, key, value and one of `keys`) under key + "_sig"; a value whose signature is missing or
// does not match reads as the default.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys; // the secrets signatures are made with (set by the game)

	static string Sign(string type, string key, string value)
	{
		string secret = "";
		if (keys != null && keys.Length > 0)
		{
			int sum = 0;
			foreach (char c in key) sum += c;
			secret = keys[sum % keys.Length] ?? "";
		}
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(type + "\n" + key + "\n" + value + "\n" + secret));
		return System.Convert.ToHexString(hash).ToLowerInvariant();
	}

	static bool Valid(string type, string key, string value)
	{
		return PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key + "_sig", "") == Sign(type, key, value);
	}

	static string F(float v) { return v.ToString("R", CultureInfo.InvariantCulture); }
	static string I(int v) { return v.ToString(CultureInfo.InvariantCulture); }

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetString(key + "_sig", Sign("i", key, I(value)));
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		int v = PlayerPrefs.GetInt(key, defaultValue);
		return Valid("i", key, I(v)) ? v : defaultValue;
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.SetString(key + "_sig", Sign("f", key, F(PlayerPrefs.GetFloat(key))));
	}

	public static float GetFloat(string key, float defaultValue = 0f)
	{
		float v = PlayerPrefs.GetFloat(key, defaultValue);
		return Valid("f", key, F(v)) ? v : defaultValue;
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + "_sig", Sign("s", key, value));
	}

	public static string GetString(string key, string defaultValue = "")
	{
		string v = PlayerPrefs.GetString(key, defaultValue);
		return Valid("s", key, v) ? v : defaultValue;
	}
}

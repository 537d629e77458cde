// Stand-in for the PlayerPrefsX plug-in (not PlayerPrefsX): bool arrays saved through PlayerPrefs.
using System.Linq;
using UnityEngine;

public class PlayerPrefsX
{
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
		return PlayerPrefs.GetString(key).Select(c => c == '1').ToArray();
	}

	public static bool SetBoolArray(string key, bool[] boolArray)
	{
		PlayerPrefs.SetString(key, string.Concat(boolArray.Select(b => b ? '1' : '0')));
		return true;
	}
}

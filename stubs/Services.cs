// Plain stand-ins for the analytics and ad services (not theirs): they log, and AdColony plays a
// video at once for a configured zone.
using System;
using System.Linq;
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName) { Debug.Log("Analytics event: " + eventName); }
		}
	}
}

public static class Advertisement
{
	public static void showAd() { Debug.Log("Ad shown"); }
}

public static class AdColony
{
	public static Action<bool> OnVideoFinished;
	private static string[] zones = new string[0];

	public static void Configure(string appVersion, string appId, params string[] zoneIds) { zones = zoneIds; }

	public static bool IsVideoAvailable(string zoneId) { return zones.Contains(zoneId); }

	public static void ShowVideoAd(string zoneId)
	{
		Debug.Log("Video shown: " + zoneId);
		if (OnVideoFinished != null) OnVideoFinished(true);
	}
}

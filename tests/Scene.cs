using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new run of the game: no objects, no saved preferences, default settings.
public abstract class Scene
{
	protected Scene()
	{
		PlayerLoop.Clear();
		PlayerPrefs.DeleteAll();
		GameSettings.TIME_TRIAL = false;
		GameSettings.MEDICAL_CAR = false;
		GameSettings.SELECTED_LEVEL_ID = -1;
		GameSettings.GAME_NAME = "4x4";
		AdColony.Configure("", "");
		AdColony.OnVideoFinished = null;
	}

	protected static string[] Drawn() { return PlayerLoop.screen.Select(d => d.what).ToArray(); }

	// No result shows for the first frames, then it shows within the next ones.
	protected static void EndsAfter(int before, int within, string result)
	{
		PlayerLoop.Frame(before);
		Assert.DoesNotContain(result, Drawn());
		PlayerLoop.Frame(within);
		Assert.Contains(result, Drawn());
	}

	protected static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}
}

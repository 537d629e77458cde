/*
 * Looks up the current waypoint anew each pass and drives it until none remain, then expects the
 * level-complete text.
 */
using UnityEngine;
using Xunit;

public class CourseRunTest : Scene
{
	[Fact]
	public void DrivingThroughEveryCheckpointCompletesTheLevel()
	{
		Compass compass = Course.Build(new[] { new Vector3(5, 0, 5), new Vector3(5, 0, 25), new Vector3(-15, 0, 25) });
		PlayerLoop.Frame();
		for (Waypoint w; (w = Object.FindObjectOfType<Waypoint>()) != null; ) Course.Drive(compass, w);
		Assert.Contains("Level complete", Drawn());
	}
}

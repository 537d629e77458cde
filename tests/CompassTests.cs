/*
 * Builds courses from point lists with Course.Build, runs frames with PlayerLoop.Frame and drives
 * through waypoints with Course.Drive. Each test then checks the scene: which map is active, where
 * spawned props sit and face, what sound played and what text is drawn. Props are found by the
 * "(Clone)" name Unity gives instantiated copies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CompassTests : Scene
{
	/// <summary>
	/// The legs run 10 along +z, then 10 along +x, then 20 along +z, so each leg's facing can be
	/// told apart.
	/// </summary>
	static readonly Vector3[] Bend = { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10), new Vector3(10, 0, 30) };

	/// <summary>
	/// Only instantiated copies match, so the prefab or template object itself is never counted.
	/// </summary>
	static Transform[] Shown(string prefab)
	{
		return Object.FindObjectsOfType<Transform>().Where(t => t.name == prefab + "(Clone)").ToArray();
	}

	/// <summary>
	/// The template starts inactive, so a later activeSelf check shows whether the code switched
	/// it, or its copy, on.
	/// </summary>
	static GameObject Template(string name)
	{
		GameObject template = new GameObject(name);
		template.SetActive(false);
		return template;
	}

	/// <summary>
	/// Level -1 expects map 0 and level 1 expects map 1; Bend goes on the expected map and two far
	/// points on the other.
	/// </summary>
	[Theory]
	[InlineData(false, -1)]
	[InlineData(true, 1)]
	public void StartSetsTheCourseUpOnTheSelectedMap(bool inverted, int level)
	{
		GameSettings.SELECTED_LEVEL_ID = level;
		Vector3[] other = { new Vector3(50, 0, 0), new Vector3(60, 0, 0) };
		Compass compass = level < 0 ? Course.Build(Bend, other) : Course.Build(other, Bend);
		compass.inverted = inverted;
		// The terrain is raised to y 2, and every expected point adds 2, so waypoints must take
		// the terrain height.
		Terrain.activeTerrain.transform.position = new Vector3(0, 2, 0);
		PlayerLoop.Frame();

		GameObject map = compass.waypointArray[level < 0 ? 0 : 1];
		Assert.True(map.activeSelf);
		Assert.False(compass.waypointArray[level < 0 ? 1 : 0].activeSelf);
		// Inverted runs Bend backward: course[0] is (10,2,30) and course[1] is (10,2,10), so the
		// start faces -z.
		Vector3[] course = (inverted ? Bend.Reverse() : Bend).Select(p => p + new Vector3(0, 2, 0)).ToArray();
		// Drops the first two transforms returned, the first being the map's own, leaving the
		// waypoints to check.
		Transform[] waypoints = map.GetComponentsInChildren<Transform>().Skip(2).ToArray();
		Assert.All(waypoints, w => Assert.Equal(2, w.position.y));
		// Only the waypoint lying on the start point stays rendered.
		Assert.Equal(waypoints.Select(w => Vector3.Distance(w.position, course[0]) < 0.01f), waypoints.Select(w => w.GetComponent<Renderer>().enabled));
		Near(course[0], compass.transform.parent.position);
		Near(new Vector3(0, 0, inverted ? -1 : 1), compass.transform.parent.forward);
		Near(course[1], Shown("Checkpoint").Single().position);
		Near(compass.transform.parent.forward, compass.transform.forward);
	}

	[Fact]
	public void CheckpointsLeadToTheFinishWithAStarForEachAdvanceAfterTheFirst()
	{
		// No sound plays at start. The first drive plays "star", moves the waypoint to Bend[2] and
		// turns the compass to +x, from Bend[1] toward Bend[2]. "Level complete" appears only once
		// the finish itself is driven.
		Compass compass = Course.Build(Bend);
		PlayerLoop.Frame();
		AudioSource audio = Object.FindObjectOfType<AudioSource>();
		Assert.Null(audio.lastPlayed);
		Course.Drive(compass, Object.FindObjectOfType<Waypoint>());
		Assert.Equal("star", audio.lastPlayed.name);
		Near(Bend[2], Object.FindObjectOfType<Waypoint>().transform.position);
		Near(new Vector3(1, 0, 0), compass.transform.forward);
		Course.Drive(compass, Object.FindObjectOfType<Waypoint>());
		Waypoint finish = Object.FindObjectOfType<Waypoint>();
		Assert.Equal("Finish(Clone)", finish.name);
		Assert.DoesNotContain("Level complete", Drawn());
		Course.Drive(compass, finish);
		Assert.Contains("Level complete", Drawn());
		Assert.Null(Object.FindObjectOfType<Waypoint>());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DiamondsLieMidwayToEachCheckpointWhenOn(bool diamonds)
	{
		Compass compass = Course.Build(Bend);
		compass.diamonds = diamonds;
		compass.diamond_prefab = new GameObject("Diamond");
		Terrain.activeTerrain.transform.position = new Vector3(0, 1, 0);
		PlayerLoop.Frame();
		Course.Drive(compass, Object.FindObjectOfType<Waypoint>());
		Vector3[] shown = Shown("Diamond").Select(d => d.position).ToArray();
		Assert.Equal(diamonds ? 2 : 0, shown.Length);
		// The midpoint of Bend[1] (0,0,10) and Bend[2] (10,0,10) is (5,0,10); with terrain at y 1
		// the diamond is expected at 1.5.
		if (diamonds) Near(new Vector3(5, 1.5f, 10), shown[1]);
	}

	[Fact]
	public void OneDustStormLiesOnAWaypointBeforeTheFinish()
	{
		Compass compass = Course.Build(Bend);
		compass.dust_storm_prefab = new GameObject("Dust");
		PlayerLoop.Frame();
		Vector3 storm = Shown("Dust").Single().position;
		// The storm must sit on one of the first three points, never on the finish.
		Assert.Contains(Bend.Take(3), p => Vector3.Distance(p, storm) < 0.01f);
	}

	[Theory]
	[InlineData(-1, 0)]
	[InlineData(1, 1)]
	public void MedicalCarShowsTheLevelsTentCopterAndSuperCheckpoint(int level, int entry)
	{
		GameSettings.MEDICAL_CAR = true;
		GameSettings.SELECTED_LEVEL_ID = level;
		GameSettings.GAME_NAME = "4x4Taxi";
		// Both maps get Bend, so only the entry index decides which tent and copter pair is shown.
		Compass compass = Course.Build(Bend, Bend);
		compass.medicalTentPosition = new[] { Template("Tent0").transform, Template("Tent1").transform };
		compass.medicopterPosition = new[] { Template("Copter0").transform, Template("Copter1").transform };
		compass.medicalSuperPointId = new[] { 2, 2 };
		compass.super_checkpoint_prefab = Template("Super");
		PlayerLoop.Frame();
		Assert.True(compass.medicalTentPosition[entry].gameObject.activeSelf && compass.medicopterPosition[entry].gameObject.activeSelf);
		Assert.False(compass.medicalTentPosition[1 - entry].gameObject.activeSelf || compass.medicopterPosition[1 - entry].gameObject.activeSelf);

		Course.Drive(compass, Object.FindObjectOfType<Waypoint>());
		Transform super = Shown("Super").Single();
		Assert.True(super.gameObject.activeSelf);
		Assert.Null(super.GetComponent<Waypoint>());
		Near(Bend[2], super.position);
		// Facing -x points from Bend[2] back toward Bend[1], against travel; the super copy has no
		// Waypoint.
		Near(new Vector3(-1, 0, 0), super.forward);
		AudioSource audio = Object.FindObjectOfType<AudioSource>();
		// Cleared so the next check sees only what advancing past the super checkpoint plays,
		// which is nothing.
		audio.lastPlayed = null;
		compass.SetNextWeyPoint();
		Assert.Null(audio.lastPlayed);
		Assert.Equal("Finish(Clone)", Object.FindObjectOfType<Waypoint>().name);
	}

	// Twenty maps of seven waypoints and a last of nine fill the 85 slots; a last of seven leaves one empty.
	[Theory]
	[InlineData(9)]
	[InlineData(7)]
	public void TimeTrialRunsTheEvenWaypointsOfMapsTwoToTwentyTwoAgainstTheClock(int lastMap)
	{
		GameSettings.TIME_TRIAL = true;
		// Map m lies at x = m·100 with points every 10 along z; map 22 holds lastMap points.
		Vector3[][] maps = Enumerable.Range(0, 23).Select(m => Enumerable.Range(0, m == 22 ? lastMap : 7).Select(i => new Vector3(m * 100, 0, i * 10)).ToArray()).ToArray();
		Compass compass = Course.Build(maps);
		compass.super_checkpoint_prefab = Template("Super");
		PlayerLoop.Frame();

		// Expected: even points of maps 2 to 22, 20·4 + 5 = 85 positions, or 84 when the last map
		// has seven.
		Assert.Equal(maps.Skip(2).SelectMany(m => m.Where((p, i) => i % 2 == 0)), compass.activeWaypoint.Select(w => w.position));
		// The run starts at map 2's point 0; the super checkpoint at its point 2 faces -z, back
		// toward the start.
		Near(new Vector3(200, 0, 0), compass.transform.parent.position);
		Transform super = Shown("Super").Single();
		Near(new Vector3(200, 0, 20), super.position);
		Near(new Vector3(0, 0, -1), super.forward);
		Assert.Null(Object.FindObjectOfType<Waypoint>());

		compass.SetNextWeyPoint();
		Near(new Vector3(200, 0, 40), Object.FindObjectOfType<Waypoint>().transform.position);
		EndsAfter(2950, 100, "Level failed");
	}

	[Fact]
	public void MedicopterRotorTurnsNinetyDegreesASecond()
	{
		Medicopter copter = new GameObject("Medicopter").AddComponent<Medicopter>();
		copter.rotor = new GameObject("Rotor");
		copter.rotor.transform.parent = copter.transform;
		// Fifty frames turn the rotor from +z to +x, the quarter turn the name counts as one
		// second.
		PlayerLoop.Frame(50);
		Near(new Vector3(1, 0, 0), copter.rotor.transform.forward);
	}

	[Fact]
	public void CarSettingsSetTheCarControllersLimits()
	{
		CarController controller = new GameObject("Car").AddComponent<CarController>();
		GameObject settings = new GameObject("Settings");
		settings.transform.parent = controller.transform;
		settings.AddComponent<CarSettings>().maxSpeed = 80;
		PlayerLoop.Frame();
		// MaxTorque 35 is expected though the test assigns only maxSpeed.
		Assert.Equal(80, controller.MaxSpeed);
		Assert.Equal(35, controller.MaxTorque);
	}
}

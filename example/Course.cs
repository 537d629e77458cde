// Unity's part for one level: builds in code what the level's scene holds, and delivers the
// triggers that Unity's physics would.
using System.Linq;
using UnityEngine;

public static class Course
{
	// A level whose maps are waypoint circuits through the given points; returns the car's compass.
	public static Compass Build(params Vector3[][] maps)
	{
		new GameObject("Terrain").AddComponent<Terrain>();
		GameObject level = new GameObject("Level");
		level.AddComponent<LevelCore>();
		level.AddComponent<LevelClock>();
		level.AddComponent<AudioSource>();
		SoundClass sound = level.AddComponent<SoundClass>();
		sound.stars = new[] { new AudioClip { name = "star" } };
		sound.click = new AudioClip { name = "click" };

		GameObject car = new GameObject("Car");
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>();
		Camera cam = new GameObject("Camera").AddComponent<Camera>();
		cam.transform.parent = car.transform;
		Compass compass = new GameObject("Compass").AddComponent<Compass>();
		compass.transform.parent = car.transform;
		compass.cam = cam;
		compass.inverted = false;
		compass.checkpoint_prefab = new GameObject("Checkpoint");
		compass.meta_prefab = new GameObject("Finish");
		compass.waypointArray = maps.Select((points, m) => {
			GameObject map = new GameObject("Map" + m);
			map.SetActive(false);
			Transform circuit = new GameObject("Circuit").AddComponent<WaypointCircuit>().transform;
			circuit.parent = map.transform;
			for (int i = 0; i < points.Length; i++)
			{
				GameObject waypoint = new GameObject("Waypoint" + i);
				waypoint.AddComponent<MeshRenderer>();
				waypoint.transform.parent = circuit;
				waypoint.transform.position = points[i];
			}
			return map;
		}).ToArray();
		return compass;
	}

	// The car drives into the checkpoint, then a frame runs.
	public static void Drive(Compass compass, Component checkpoint)
	{
		Transform car = compass.transform.parent;
		car.position = checkpoint.transform.position;
		checkpoint.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
		PlayerLoop.Frame();
	}
}

// Runs one level as Unity would: a course through the points given as "x,z x,z ...", or a small
// default one, driven from checkpoint to checkpoint as the compass shows them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Vector3[] points = args.Length == 0
	? new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 40), new Vector3(30, 0, 70), new Vector3(80, 0, 60), new Vector3(100, 0, 0) }
	: args.Select(a => a.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray()).Select(p => new Vector3(p[0], 0, p[1])).ToArray();

Compass compass = Course.Build(points);
PlayerLoop.Frame();
Transform car = compass.transform.parent;
Console.WriteLine("Car starts at " + car.position + ", facing " + car.forward);
for (Waypoint checkpoint; (checkpoint = UnityEngine.Object.FindObjectOfType<Waypoint>()) != null; )
{
	Console.WriteLine("Compass points " + compass.transform.forward + " to " + checkpoint.name + " at " + checkpoint.transform.position);
	Course.Drive(compass, checkpoint);
}
PlayerLoop.Frame();
foreach ((string what, Rect rect) in PlayerLoop.screen) Console.WriteLine("Screen: " + what + " at " + rect);

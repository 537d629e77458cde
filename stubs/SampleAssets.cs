// Plain stand-ins for the engine's sample car and circuit scripts (not theirs).
using System.Linq;
using UnityEngine;

public class CarController : MonoBehaviour
{
	public float MaxSpeed { get; set; }
	public float MaxTorque { get; set; }
}

// The circuit's waypoints are its child transforms, in order.
public class WaypointCircuit : MonoBehaviour
{
	public Transform[] Waypoints { get { return Enumerable.Range(0, transform.childCount).Select(transform.GetChild).ToArray(); } }
}

using UnityEngine;

public class Waypoint : MonoBehaviour {

	public Compass compass;
	/// <summary>
	/// Several of the car's colliders can enter in one physics step; only the first counts.
	/// </summary>
	private bool passed;

	void OnTriggerEnter(Collider other){
		if(passed) return;
		passed = true;
		compass.SetNextWeyPoint();
		Destroy(gameObject);
	}
}

using UnityEngine;

public class ConveyorCheckpoint : MonoBehaviour {
	
	public Conveyor conveyor;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		// Only objects named "Cargo" count; each entry counts once per trigger enter, not per
		// cargo.
		if (other.name != "Cargo")
		{
			return;
		}
		conveyor.CargoDetect();
	}
}

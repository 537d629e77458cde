using UnityEngine;
using System.Collections;

public class FarmBox : MonoBehaviour {
	
	public GameObject explodePrefab;
	private Vector3 savedVelocity = new Vector3(0,0,0);
	private Vector3 savedAngularVelocity = new Vector3(0,0,0);
	
	private bool isActive = true;
	
	// Use this for initialization
	void Start () {
		// Other scripts find this object by the name "Cargo", so it must keep that name.
		gameObject.name="Cargo";
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Collisions are ignored while deactivated, so cargo that is paused or delivered cannot be
	/// lost.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if(!isActive) return;
		// Touching any object named in this list is harmless. Any other name loses the cargo. The
		// names must match the scene objects exactly, including case.
		if(collision.gameObject.name != "Car"  
		         && collision.gameObject.name != "barrel"
		         && collision.gameObject.name != "Pine_trunks"
		         && collision.gameObject.name != "Cargo"
		         && collision.gameObject.name != "Barrel"
		         && collision.gameObject.name != "Crate"
		         && collision.gameObject.name != "Caravan"
		         && collision.gameObject.name != "Hay-bale"
		         && collision.gameObject.name != "Flat Stones"
		         && collision.gameObject.name != "GhostTractor+Wagon"
		         && collision.gameObject.name != "GhostTractor+Wagon+Pine"
		         && collision.gameObject.name != "GhostTractor+Wagon+Barrel"
		         && collision.gameObject.name != "GhostTractor+Wagon+Create"
		         && collision.gameObject.name != "Conveyor Model"
		         && collision.gameObject.name != "truck_top"
		         && collision.gameObject.name != "GhostTractor+Wagon+Hay"
		         )
		{
			if (explodePrefab) {
				Instantiate(explodePrefab, transform.position, transform.rotation);
			}
			// Nothing in this method stops it running again, so each further bad hit in the same
			// second starts another coroutine.
			StartCoroutine("WaitAndDestroy");
		}
	}
	
	/// <summary>
	/// The one-second delay lets the explosion play before the level is told.
	/// </summary>
	IEnumerator WaitAndDestroy() {
		yield return new WaitForSeconds(1f);
		LevelCore.ChangeHealt(10001);
	}
	
	void OnTriggerEnter(Collider other) {
		
	}
	
	/// <summary>
	/// Going kinematic freezes the body where it is and collisions are ignored. Its motion is saved
	/// so Resume can hand it back.
	/// </summary>
	public void Pause(){
		Deactive();
		savedVelocity = rigidbody.velocity;
		savedAngularVelocity = rigidbody.angularVelocity;
		rigidbody.isKinematic = true;
	}
	
	/// <summary>
	/// Resume reactivates collisions before physics restarts, and gives the body back its saved
	/// motion whatever its mass.
	/// </summary>
	public void Resume(){
		Active();
		rigidbody.isKinematic = false;
		rigidbody.AddForce (savedVelocity,ForceMode.VelocityChange);
		rigidbody.AddTorque (savedAngularVelocity,ForceMode.VelocityChange);
	}
	
	public void Active(){
		isActive = true;
	}
	
	public void Deactive(){
		isActive = false;
	}
}

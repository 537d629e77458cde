using UnityEngine;

public class Car : MonoBehaviour {

	/// <summary>
	/// Holds the truck where it stands while the conveyor loads it.
	/// </summary>
	public void BlockCar(){
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
	}

	public void UnlockCar(){
		rigidbody.isKinematic = false;
	}
}

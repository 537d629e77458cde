using UnityEngine;
public class CarSettings : MonoBehaviour {

	public float maxSpeed = 60f;
	public float maxTorque = 35f;
	
	// Use this for initialization
	void Start () {
		CarController cController = transform.parent.GetComponent<CarController>();
		cController.MaxSpeed  = maxSpeed;
		cController.MaxTorque  = maxTorque;
	}
	
	// Update is called once per frame
	void Update () {
	}
}

using UnityEngine;

public class Medicopter : MonoBehaviour {
	
	public GameObject rotor;
	private const float speed = 90f;
    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime gives the fixed step, so the rotor turns 90 degrees per
	/// second about its own vertical axis.
	/// </summary>
	void FixedUpdate(){
		rotor.transform.RotateAround(rotor.transform.position, Vector3.up, speed * Time.deltaTime);
	}
}

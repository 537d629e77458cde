using UnityEngine;

public class Detector : MonoBehaviour {
	
	
	// Use this for initialization
	private BoxCollider collider;

    
	void Start () 
	{
		// Adds a trigger box at start; the object still needs a Rigidbody on one side for trigger
		// events to fire.
		collider = this.gameObject.AddComponent("BoxCollider") as BoxCollider;
		collider.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{	
		Debug.Log("collision " + other.gameObject.name);
	}
}

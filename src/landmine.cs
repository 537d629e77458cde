using UnityEngine;

public class landmine : MonoBehaviour {
	
	public GameObject explodeObj;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any collider entering the trigger removes the whole mine object.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		Destroy(gameObject);
		Destroy(this);
	}
}

/*
 * Holds up to six cargo objects until a car part enters this trigger. It then removes its own box
 * collider, gives the objects gravity and solid colliders, and a second later calls
 * LevelCore.ChangeHealt with 10001.
 */
using UnityEngine;
using System.Collections;

public class FarmCargo : MonoBehaviour {
	
	public GameObject barrel1;
	public GameObject barrel2;
	public GameObject barrel3;
	public GameObject barrel4;
	public GameObject barrel5;
	public GameObject barrel6;
	
	private GameObject[] cargo;
	
	// Use this for initialization
	void Start () {
		// Slots left unassigned stay null and are skipped in the release loop.
		cargo = new GameObject[]{barrel1,barrel2,barrel3,barrel4,barrel5,barrel6};
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "CarBottom" || other.gameObject.name == "CarMask" || other.gameObject.name == "CarRight" || other.gameObject.name == "CarLeft"){
			// Removing the trigger collider stops a second car part from starting the release
			// again.
			Destroy(GetComponent<BoxCollider>());
			for(int i=0;i<6;i++){
				GameObject barrel = cargo[i];
				if(barrel){
					barrel.GetComponent<Rigidbody>().useGravity=true;
					barrel.GetComponent<Rigidbody>().isKinematic=false;
					if(barrel.GetComponent<BoxCollider>()){
						barrel.GetComponent<BoxCollider>().isTrigger=false;
					}
					if(barrel.GetComponent<CapsuleCollider>()){
						barrel.GetComponent<CapsuleCollider>().isTrigger=false;
					}

				}
			}

			StartCoroutine("WaitAndDestroy");
		}
	}
	
	IEnumerator WaitAndDestroy() {
		yield return new WaitForSeconds(1f);
		LevelCore.ChangeHealt(10001);
	}

	void OnCollisionEnter(Collision collision) {

	}
}

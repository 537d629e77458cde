/*
 * Counts cargo objects entering this trigger, deactivating each one named Cargo, and the third
 * arrival shows the end-of-level screen after a short delay.
 */
using UnityEngine;
using System.Collections;

public class DumpSpot : MonoBehaviour {
	private int counter = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "Cargo"){
			FarmBox cargo = other.gameObject.GetComponent<FarmBox>();	
			cargo.Deactive();
			counter++;
			// The check is exact, so a fourth arrival does not start a second coroutine.
			if(counter==3){
				StartCoroutine(ShowEndLevel(1.5f));
			}
			
		}
	}
	
	IEnumerator ShowEndLevel(float duration) {
		yield return new WaitForSeconds(duration);
		LevelCore.ShowEndLevel();
	}
}

using UnityEngine;

public class LevelCore : MonoBehaviour {

	public Camera conveyorCamera;
	public Camera truckCamera;

	private int health = 10000;
	/// <summary>
	/// Set once, when the level ends; a later end changes nothing.
	/// </summary>
	private string result;

	private static LevelCore INSTANCE;

	void Start(){
		INSTANCE = this;
	}

	void OnGUI(){
		if(result != null){
			GUI.Label(new Rect(0, Screen.height / 2f, Screen.width, Settings.scaleY(100)), result);
		}
	}

	public static void ShowEndLevel(){
		INSTANCE.EndLevel("Level complete");
	}

	public static void ChangeHealt(int damage){
		INSTANCE.health -= damage;
		if(INSTANCE.health <= 0){
			INSTANCE.EndLevel("Level failed");
		}
	}

	public static void ActiveConveyorCamera(){
		INSTANCE.conveyorCamera.enabled = true;
		INSTANCE.truckCamera.enabled = false;
	}

	public static void ActiveTruckCamera(){
		INSTANCE.truckCamera.enabled = true;
		INSTANCE.conveyorCamera.enabled = false;
	}

	private void EndLevel(string text){
		if(result != null) return;
		result = text;
		Debug.Log(text);
	}
}

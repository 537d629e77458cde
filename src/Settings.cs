using UnityEngine;

public class Settings {

	/// <summary>
	/// -1 when no level is selected.
	/// </summary>
	public static int GetActiveLevel(){
		return GameSettings.SELECTED_LEVEL_ID;
	}

	/// <summary>
	/// The HUD is laid out on a screen 1080 pixels high.
	/// </summary>
	public static float scaleY(float length){
		return length * Screen.height / 1080f;
	}
}

using UnityEngine;

public class GameCore {

	public static void LoadLevel(int levelId){
		GameSettings.SELECTED_LEVEL_ID = levelId;
		Application.LoadLevel(3);
	}
}

public class GameSettings {

	public static bool TIME_TRIAL = false;
	public static bool MEDICAL_CAR = false;
	public static int SELECTED_LEVEL_ID = -1;
	public static string GAME_NAME = "4x4";

	public static string getGameName(){
		return GAME_NAME;
	}

	public static bool isGame(string name){
		return GAME_NAME == name;
	}
}

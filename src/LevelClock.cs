using UnityEngine;

public class LevelClock : MonoBehaviour {

	private float timeLeft = 0;

	private static LevelClock INSTANCE;

	/// <summary>
	/// Awake, not Start: Compass adds time from its own Start, and Start calls come in no set order.
	/// </summary>
	void Awake(){
		INSTANCE = this;
	}

	/// <summary>
	/// Only the time trial runs against the clock.
	/// </summary>
	void Update(){
		if(!GameSettings.TIME_TRIAL || timeLeft <= 0) return;
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0){
			LevelCore.ChangeHealt(10001);
		}
	}

	public static void AddExtraTime(float seconds){
		INSTANCE.timeLeft += seconds;
	}
}

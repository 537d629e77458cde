/*
 * Keeps one persistent adColony object across scenes and configures the AdColony SDK once.
 * PlayAVideo shows a video for a zone only when one is available.
 */
using UnityEngine;

public class adColony : MonoBehaviour {
	
	private static adColony INSTANCE;

	
	public static string zoneID = "YOUR_ADCOLONY_ZONE_ID";

	
   public void Start(){
		// A later copy destroys itself, so INSTANCE stays the first one.
		if (INSTANCE){
			Debug.Log("adColony INSTANCE Error");
			Destroy (gameObject);
			Destroy (this);
			return;
		}
		DontDestroyOnLoad(transform.gameObject);
		INSTANCE = this;

		AdColony.OnVideoFinished =  OnVideoFinished;
		
		// Configure AdColony in the recommended way
		AdColony.Configure("version:1.0,store:google", "YOUR_ADCOLONY_APP_ID", zoneID);
	}
	
	/// <summary>
	/// Returns false and shows nothing when no video is ready.
	/// </summary>
	public static bool PlayAVideo (string zID){
		if (AdColony.IsVideoAvailable(zID)){
			// Show a video ad
			AdColony.ShowVideoAd(zID);
			return true;
		}
		else{
			Debug.Log("Video Not Available");
		}
		return false;
	}
	
	private void OnVideoFinished ( bool ad_was_shown){
		Debug.Log("On Video Finished");
	}
}

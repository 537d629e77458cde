using UnityEngine;

public class SoundClass : MonoBehaviour {

	public AudioClip[] stars;
	public AudioClip click;

	private static SoundClass INSTANCE;

	void Start(){
		INSTANCE = this;
	}

	public static void PlayStar(int i){
		INSTANCE.GetComponent<AudioSource>().PlayOneShot(INSTANCE.stars[i]);
	}

	public static void PlayClick(){
		INSTANCE.GetComponent<AudioSource>().PlayOneShot(INSTANCE.click);
	}
}

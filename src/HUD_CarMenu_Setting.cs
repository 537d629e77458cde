/*
 * Base for paged menus. It slides platformObject along x by stepX per page with iTween. The page
 * is kept in the static activePage and saved to PlayerPrefs as "Car id". When speed is set, it
 * also tweens a HUD_Bar to the page's carSpeed. Subclasses call Init to restore the saved page,
 * call CalculateRects for layout, and call ShowNextPage or ShowPreviewtPage from their arrows.
 * isTweening rejects a new move until the current slide completes.
 */
using UnityEngine;
using System.Collections;

public class HUD_CarMenu_Setting : HUD_Label {

	public GameObject platformObject;
	/// <summary>
	/// Because it is static, every instance shares it and it outlives scene loads. Init reloads it
	/// from PlayerPrefs.
	/// </summary>
	protected static int activePage=0;
	public int pageCount = 3;

	/// <summary>
	/// One entry per page, indexed by activePage, so it needs at least pageCount entries.
	/// </summary>
	public float[] carSpeed = new float[]{0.35f,0.5f,1,1,1,1,1,1,1,1,1,1,1,1,1};
	
	public bool speed = false;
	public HUD_Bar speedHUD;

	public float stepX = 9f;
	/// <summary>
	/// Page n sits at n times -stepX. Example: page 2 with stepX 9 is at -18.
	/// </summary>
	protected float positionX=0;

	public Texture2D homeTexture;
	protected Rect homeRect;
	
	public Texture2D nextTexture;
	protected Rect nextRect;
	
	public Texture2D captionTexture;
	protected Rect captionRect;
	
	public bool visible = true;
	
	
	public Texture2D leftArrowTexture;
	public Texture2D rightArrowTexture;
	protected Rect leftArrowRect;
	protected Rect rightArrowRect;
	protected Rect leftArrowButtonRect;
	protected Rect rightArrowButtonRect;
	
	public Texture2D blockTexture;
	protected Rect blockTextureRect;
	
	public Texture2D selectTexture;
	protected Rect selectTextureRect;
	public Texture2D unlockTexture;
	protected Rect unlockTextureRect;
	public Texture2D speedTexture;
	protected Rect speedTextureRect;

	protected Texture2D menuTexture;
	public Rect menuTextureRect;
	public Rect titleRect;
	
	protected float horizontalMargin;
	protected float verticalMargin;

	private bool isTweening = false;
	protected string title = "Select Level";
	
	/// <summary>
	/// Every size, widths included, goes through Settings.scaleY, so the layout scales with screen
	/// height. Arrow button rects are twice the texture size and placed around the drawn arrows,
	/// which enlarges the tap area. The arrow textures must be assigned before this runs.
	/// </summary>
	protected void CalculateRects(){
		
		horizontalMargin = Settings.scaleY(35);
		verticalMargin = Settings.scaleY(35);

		float topBarHeight = Settings.scaleY (225);
		// The home button is 140 units square, centred in a 225-unit top bar.
		homeRect = new Rect(topBarHeight/2 - Settings.scaleY (140) / 2, topBarHeight/2 - Settings.scaleY (140) / 2, Settings.scaleY (140), Settings.scaleY (140));

		selectTextureRect = new Rect(Screen.width/2f - Settings.scaleY (390) / 2, Screen.height - Settings.scaleY (228)-Settings.scaleY (114), Settings.scaleY (390), Settings.scaleY (114));
		unlockTextureRect = new Rect(Screen.width/2f - Settings.scaleY (670) / 2, Screen.height - Settings.scaleY (228)-Settings.scaleY (114), Settings.scaleY (670), Settings.scaleY (114));
		speedTextureRect = new Rect(Screen.width/2f - Settings.scaleY (250) / 2, Settings.scaleY (120), Settings.scaleY (250), Settings.scaleY (60));

		leftArrowRect = new Rect(verticalMargin, Screen.height/2f-Settings.scaleY (leftArrowTexture.height)/2, Settings.scaleY (leftArrowTexture.width), Settings.scaleY (leftArrowTexture.height));
		rightArrowRect = new Rect(Screen.width-Settings.scaleY (rightArrowTexture.width)-verticalMargin, leftArrowRect.y, Settings.scaleY (rightArrowTexture.width), Settings.scaleY (rightArrowTexture.height));
		
		leftArrowButtonRect = new Rect(verticalMargin-Settings.scaleY (leftArrowTexture.width)/2, Screen.height/2f-Settings.scaleY (leftArrowTexture.height*2)/2, Settings.scaleY (leftArrowTexture.width*2), Settings.scaleY (leftArrowTexture.height*2));
		rightArrowButtonRect = new Rect(Screen.width-Settings.scaleY (rightArrowTexture.width)-verticalMargin-Settings.scaleY (leftArrowTexture.width)/2,
		                                leftArrowButtonRect.y, Settings.scaleY (rightArrowTexture.width*2), Settings.scaleY (rightArrowTexture.height*2));
	}
	/// <summary>
	/// With speed set, this needs a HUD_Bar on the same object and a carSpeed entry for the saved
	/// page.
	/// </summary>
	protected void Init(){
		activePage = PlayerPrefs.GetInt("Car id", 0) ;
		positionX=activePage*-stepX;
		platformObject.transform.position = new Vector3(positionX, 0, 0);
		if(speed){
			speedHUD = gameObject.GetComponent<HUD_Bar>();
			speedHUD.SetValue(carSpeed[activePage]);
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	protected void ShowNextPage(){
		// Clicks during a slide are ignored until TweenMoveFinished clears the flag. Page bounds
		// rely on the caller hiding the arrow on the last page.
		if(isTweening) return;
		isTweening = true;
		activePage++;
		// The page is saved at once, before the slide finishes.
		PlayerPrefs.SetInt("Car id", activePage) ;
		float vFrom = positionX; 
		float vTo = positionX-stepX;

		// iTween calls updateNewValue on each step and TweenMoveFinished at the end by name, so
		// renaming either method breaks the slide.
		Hashtable ht = iTween.Hash("from", vFrom, "to", vTo, "time", 0.5f,
		                           "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");

		iTween.ValueTo(gameObject, ht);
		
		if(speed){
			// This tween has no oncomplete, so only the platform tween clears isTweening.
			Hashtable htSpeed = iTween.Hash("from", carSpeed[activePage-1], "to", carSpeed[activePage], "time", 0.5f,
			                                "onupdate", "updateSpeedValue");
			iTween.ValueTo(gameObject, htSpeed);
			
		}
	}
	
	protected void ShowPreviewtPage(){
		if(isTweening) return;
		isTweening = true;
		activePage--;

		PlayerPrefs.SetInt("Car id", activePage) ;

		float vFrom = positionX; 
		float vTo = positionX+stepX;
		
		Hashtable ht = iTween.Hash("from", vFrom, "to", vTo, "time", 0.5f,
		                           "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");
		
		iTween.ValueTo(gameObject, ht);
		
		if(speed){
			Hashtable htSpeed = iTween.Hash("from", carSpeed[activePage+1], "to", carSpeed[activePage], "time", 0.5f,
			                                "onupdate", "updateSpeedValue");
			iTween.ValueTo(gameObject, htSpeed);
			
		}
	}
	
	void TweenMoveFinished(){
		isTweening = false;
	}
	
	/// <summary>
	/// iTween calls this with the interpolated x, and y and z are kept at 0.
	/// </summary>
	public void updateNewValue(float newValue){
		positionX = newValue;
		platformObject.transform.position = new Vector3(positionX, 0, 0);
	}
	
	/// <summary>
	/// Relies on speedHUD having been set by Init.
	/// </summary>
	public void updateSpeedValue(float newValue){
		speedHUD.SetValue(newValue);
	}
}

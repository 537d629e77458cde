/*
 * Car-selection screen built on the paging in HUD_CarMenu_Setting, with one car per page, each
 * either selectable or locked. Lock flags are loaded from and saved to PlayerPrefsX under "cars".
 * A locked car has every renderer material swapped for blockMaterial, and the originals are kept
 * in a per-car cache so unlocking can restore them. OnGUI draws the home, select, unlock and arrow
 * buttons. Unlocking costs diamonds when diamonds is set, and otherwise follows a video that
 * PlayAVideo reports as shown. Selecting a car starts a coroutine that loads the next scene.
 */
using UnityEngine;
using System.Collections;
public class HUD_CarMenu : HUD_CarMenu_Setting {

	public bool diamonds = false;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject car5;
	public GameObject car6;
	public GameObject car7;
	public GameObject car8;
	public GameObject car9;
	public GameObject car10;
	public GameObject car11;
	public GameObject car12;
	public GameObject car13;
	public GameObject car14;
	public GameObject car15;
	public Material blockMaterial;
	private int diamondsCount = 2;
	/// <summary>
	/// Prices are indexed by activePage, and Start replaces this table before OnGUI reads it.
	/// </summary>
	private int[] diamondsPrice = new int[]{0,4,8,15,20,25,30,40,50,15,20,20,20,20,50};
	/// <summary>
	/// Indexed by activePage+2 in OnGUI and unlockCar. It is loaded with 50 entries, and the first
	/// three are forced true.
	/// </summary>
	private bool[] carsUnlock;

	/// <summary>
	/// Each cache holds one car's original materials as a flat list, in renderer order across all
	/// child MeshRenderers. This class fills caches 2 to 15 only.
	/// </summary>
	public Material[] materialsCache1;
	public Material[] materialsCache2;
	public Material[] materialsCache3;
	public Material[] materialsCache4;
	public Material[] materialsCache5;
	public Material[] materialsCache6;
	public Material[] materialsCache7;
	public Material[] materialsCache8;
	public Material[] materialsCache9;
	public Material[] materialsCache10;
	public Material[] materialsCache11;
	public Material[] materialsCache12;
	public Material[] materialsCache13;
	public Material[] materialsCache14;
	public Material[] materialsCache15;

	private static HUD_CarMenu INSTANCE;
	
	/// <summary>
	/// Init runs first, so activePage and the platform position come from the saved car id before
	/// lock state and rects are set up.
	/// </summary>
	void Start(){
		INSTANCE = this;

		Init();

		// Example: page 1 costs 25 diamonds, page 2 costs 50.
		diamondsPrice = new int[]{0,25,50,15,20,25,30,40,50,15,20,20,20,20,50};
		carsUnlock = PlayerPrefsX.GetBoolArray("cars",false,50);
		carsUnlock[0] = true;
		carsUnlock[1] = true;
		carsUnlock[2] = true;

		// With no saved value, the balance starts at 0.
		diamondsCount = PlayerPrefs.GetInt("diamonds", 0) ;

		// Each call pairs a car with its unlock flag and cache id. The flag index is the car
		// number plus one, so car2 is checked against carsUnlock[3].
		BlockTexture(car2,carsUnlock[3],2);
		BlockTexture(car3,carsUnlock[4],3);
		BlockTexture(car4,carsUnlock[5],4);
		BlockTexture(car5,carsUnlock[6],5);
		BlockTexture(car6,carsUnlock[7],6);
		BlockTexture(car7,carsUnlock[8],7);
		BlockTexture(car8,carsUnlock[9],8);
		BlockTexture(car9,carsUnlock[10],9);
		BlockTexture(car10,carsUnlock[11],10);
		BlockTexture(car11,carsUnlock[12],11);
		BlockTexture(car12,carsUnlock[13],12);
		BlockTexture(car13,carsUnlock[14],13);
		BlockTexture(car14,carsUnlock[15],14);
		BlockTexture(car15,carsUnlock[16],15);

		// WaitForSeconds in this class's coroutines follows timeScale, so it must be 1 for the
		// stated delays to hold.
		Time.timeScale = 1;
		
		CalculateRects();
	}

	/// <summary>
	/// Returns at once for a missing or unlocked car. Otherwise it walks every child MeshRenderer,
	/// copies each material into m in order, and replaces it with blockMaterial. It then stores m
	/// in the cache for id. Example: renderers with 3 and 2 materials fill m[0] to m[4].
	/// </summary>
	void BlockTexture(GameObject car,bool unlock,int id){

		//locked material
		if (!car) return;


		if(unlock)
			return;

		Material[] m = new Material[10];
		int i = 0;
		foreach (MeshRenderer renderer in car.GetComponentsInChildren<MeshRenderer>()) { 
			Material[] mats = new Material[renderer.materials.Length];
			for(int j = 0;j<mats.Length;j++){
				m[i]=renderer.materials[j];
				i++;
				mats[j]=blockMaterial;
			}
			// renderer.materials hands back a copy of the array, so the new array must be assigned
			// back for the swap to take effect.
			renderer.materials = mats;
		} 
		if(id==2)
			materialsCache2 = m;
		if(id==3)
			materialsCache3 = m;
		if(id==4)
			materialsCache4 = m;
		if(id==5)
			materialsCache5 = m;
		if(id==6)
			materialsCache6 = m;
		if(id==7)
			materialsCache7 = m;
		if(id==8)
			materialsCache8 = m;
		if(id==9)
			materialsCache9 = m;
		if(id==10)
			materialsCache10 = m;
		if(id==11)
			materialsCache11 = m;
		if(id==12)
			materialsCache12 = m;
		if(id==13)
			materialsCache13 = m;
		if(id==14)
			materialsCache14 = m;
		if(id==15)
			materialsCache15 = m;
	}

	/// <summary>
	/// Reverses BlockTexture. It walks the same renderers in the same order, and c keeps counting
	/// across renderers, so cache slot c returns to the slot it came from. The cache for id must
	/// already have been filled by BlockTexture.
	/// </summary>
	void UnBlockTexture(GameObject car,int id){
		if (!car) return;

		MeshRenderer[] mrs = car.GetComponentsInChildren<MeshRenderer>();
		int c = 0;
		foreach (MeshRenderer renderer in mrs) { 
			Material[] mats = new Material[renderer.materials.Length];
			for(int j = 0;j<mats.Length;j++){
				if(id==2)
					mats[j]=materialsCache2[c];
				if(id==3)
					mats[j]=materialsCache3[c];
				if(id==4)
					mats[j]=materialsCache4[c];
				if(id==5)
					mats[j]=materialsCache5[c];
				if(id==6)
					mats[j]=materialsCache6[c];
				if(id==7)
					mats[j]=materialsCache7[c];
				if(id==8)
					mats[j]=materialsCache8[c];
				if(id==9)
					mats[j]=materialsCache9[c];
				if(id==10)
					mats[j]=materialsCache10[c];
				if(id==11)
					mats[j]=materialsCache11[c];
				if(id==12)
					mats[j]=materialsCache12[c];
				if(id==13)
					mats[j]=materialsCache13[c];
				if(id==14)
					mats[j]=materialsCache14[c];
				if(id==15)
					mats[j]=materialsCache15[c];
				c++;
			}
			renderer.materials = mats;
		} 
	}

	/// <summary>
	/// Each button is a texture drawn under an empty GUI.Button with the same rect, so the texture
	/// is what the player sees and taps.
	/// </summary>
	void OnGUI () {
		if(!visible) return;
		

		if(diamonds){
			DisplayCarStars(""+diamondsCount,Screen.width-(int)homeRect.x,(int)homeRect.y,1,false,false,true);
			// The price shows only while the current page's car is locked.
			if(!carsUnlock[HUD_CarMenu_Setting.activePage+2]){
				DisplayCarStars(""+diamondsPrice[HUD_CarMenu_Setting.activePage],(int)(Screen.width/2f),(int)(Screen.height/2f),1,true,true,false);
			}
		}
		
		if(speed)
			GUI.DrawTexture(speedTextureRect,speedTexture);

		GUI.DrawTexture(homeRect,homeTexture);
		// Home loads scene 2 in the 4x4Taxi game and scene 1 otherwise.
		if ( GUI.Button(homeRect,"") ) {
			SoundClass.PlayClick();
			if(GameSettings.isGame("4x4Taxi")){
				Application.LoadLevel(2);
			}
			else{
				Application.LoadLevel(1);
			}
		}

		// There are three cases. An unlocked car gets Select. In diamonds mode an Unlock button
		// appears only when the balance covers the price. Otherwise Unlock requests a video.
		if(carsUnlock[HUD_CarMenu_Setting.activePage+2]){
			GUI.DrawTexture(selectTextureRect,selectTexture);
			if ( GUI.Button(selectTextureRect,"") ) {
				GA.API.Design.NewEvent("Selected car"+HUD_CarMenu_Setting.activePage);
				StartCoroutine(LoadLevel(GameSettings.SELECTED_LEVEL_ID));
			}
		}
		else if(diamonds){
			if(diamondsPrice[HUD_CarMenu_Setting.activePage]<=diamondsCount){
				GUI.DrawTexture(unlockTextureRect,unlockTexture);
				if ( GUI.Button(unlockTextureRect,"") ) {
					// The new balance is saved here, and unlockCar then saves the lock flags.
					diamondsCount -= diamondsPrice[HUD_CarMenu_Setting.activePage];
					PlayerPrefs.SetInt("diamonds",diamondsCount);
					unlockCar();
				}
			}
		}
		else{
			GUI.DrawTexture(unlockTextureRect,unlockTexture);
			if(GUI.Button(unlockTextureRect,"")){
				// The unlock coroutine starts only when a video was available and shown. It does
				// not wait for the SDK's finish callback.
				if (adColony.PlayAVideo(adColony.zoneID))
				{
					GA.API.Design.NewEvent("Try unlock car"+HUD_CarMenu_Setting.activePage);
					StartCoroutine(OnVideoFinished());
				}
			}
		}

		
		// The left arrow is hidden on page 0, and the right arrow on page pageCount-1, which keeps
		// activePage within the page range.
		if(activePage>0 ){
			GUI.DrawTexture(leftArrowRect,leftArrowTexture);
			if ( GUI.Button(leftArrowButtonRect,"") ) {
				SoundClass.PlayClick();
				ShowPreviewtPage();
			}
		}
		//right arrow

		if(activePage<pageCount-1 ){
			GUI.DrawTexture(rightArrowRect,rightArrowTexture);
			if ( GUI.Button(rightArrowButtonRect,"") ) {
				SoundClass.PlayClick();
				ShowNextPage();
			}
		}
	}

	private IEnumerator OnVideoFinished(){
		// Half a second after the video, the car is unlocked and the event recorded.
		yield return new WaitForSeconds(0.5f);
		unlockCar();
		GA.API.Design.NewEvent("Unlock car complete "+activePage);
	}

	/// <summary>
	/// Marks the current page's car unlocked, restores its materials and saves the whole flag
	/// array. The car restored is the one whose number equals activePage+1, so page 1 restores car2
	/// from cache 2.
	/// </summary>
	private void unlockCar(){
		GA.API.Design.NewEvent("Unlock car "+activePage);
		carsUnlock[HUD_CarMenu_Setting.activePage+2] = true;
		if(HUD_CarMenu_Setting.activePage+1==2)UnBlockTexture(car2,2);
		if(HUD_CarMenu_Setting.activePage+1==3)UnBlockTexture(car3,3);
		if(HUD_CarMenu_Setting.activePage+1==4)UnBlockTexture(car4,4);
		if(HUD_CarMenu_Setting.activePage+1==5)UnBlockTexture(car5,5);
		if(HUD_CarMenu_Setting.activePage+1==6)UnBlockTexture(car6,6);
		if(HUD_CarMenu_Setting.activePage+1==7)UnBlockTexture(car7,7);
		if(HUD_CarMenu_Setting.activePage+1==8)UnBlockTexture(car8,8);
		if(HUD_CarMenu_Setting.activePage+1==9)UnBlockTexture(car9,9);
		if(HUD_CarMenu_Setting.activePage+1==10)UnBlockTexture(car10,10);
		if(HUD_CarMenu_Setting.activePage+1==11)UnBlockTexture(car11,11);
		if(HUD_CarMenu_Setting.activePage+1==12)UnBlockTexture(car12,12);
		if(HUD_CarMenu_Setting.activePage+1==13)UnBlockTexture(car13,13);
		if(HUD_CarMenu_Setting.activePage+1==14)UnBlockTexture(car14,14);
		if(HUD_CarMenu_Setting.activePage+1==15)UnBlockTexture(car15,15);

		PlayerPrefsX.SetBoolArray("cars",carsUnlock);
	}
	
	/// <summary>
	/// Starts the handheld activity indicator and waits 0.1 s. In the 4x4Taxi game it then shows an
	/// ad and loads levelId through GameCore; otherwise it loads scene 3.
	/// </summary>
	IEnumerator LoadLevel(int levelId){
		
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0.1f);
		SoundClass.PlayClick();
		if(GameSettings.isGame("4x4Taxi")){
			Advertisement.showAd();
			GameCore.LoadLevel(levelId);
		}
		else{
			Application.LoadLevel(3);
		}
		
	}

	/// <summary>
	/// Back easing from b toward b+c over duration d, overshooting b+c before settling. s sets the
	/// size of the overshoot. At t=0 the inner t is -1, giving b. At t=d it is 0, giving c+b.
	/// </summary>
	float easeOutBack (float t, float b, float c, float d) {
		float s = 1.70158f;
		float postFix = c;
		return postFix * (((t=t/d-1)*t*((s+1)*t + s) + 1)) + b;
	}

}

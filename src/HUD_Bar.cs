using UnityEngine;

public class HUD_Bar : HUD_Label {

	public Texture2D barTexture;
	public Rect barRect;
	private float value;

	/// <summary>
	/// From 0, empty, to 1, full.
	/// </summary>
	public void SetValue(float value){
		this.value = value;
	}

	void OnGUI(){
		GUI.DrawTexture(new Rect(barRect.x, barRect.y, barRect.width * value, barRect.height), barTexture);
	}
}

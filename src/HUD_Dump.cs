using UnityEngine;

public class HUD_Dump : HUD_Label {

	public Texture2D dumpTexture;
	public bool visible = true;

	void OnGUI(){
		if(!visible) return;
		GUI.DrawTexture(new Rect(Screen.width / 2f - Settings.scaleY(300), Settings.scaleY(35), Settings.scaleY(600), Settings.scaleY(150)), dumpTexture);
	}
}

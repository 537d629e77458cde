using UnityEngine;

public class HUD_Label : MonoBehaviour {

	public Texture2D diamondTexture;

	/// <summary>
	/// Draws the text beside the diamond icon. centerX and centerY centre the pair on x and y;
	/// alignRight ends it at x.
	/// </summary>
	protected void DisplayCarStars(string text, int x, int y, float size, bool centerX, bool centerY, bool alignRight){
		float height = Settings.scaleY(100 * size);
		float width = height * (1 + 0.6f * text.Length);
		float left = alignRight ? x - width : (centerX ? x - width / 2 : x);
		float top = centerY ? y - height / 2 : y;
		GUI.DrawTexture(new Rect(left, top, height, height), diamondTexture);
		GUI.Label(new Rect(left + height, top, width - height, height), text);
	}
}

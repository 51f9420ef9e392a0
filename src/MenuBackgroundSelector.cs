/*
 * Picks the menu background texture from the screen shape at startup.
 */
using UnityEngine;

public class MenuBackgroundSelector : MonoBehaviour {

	public UITexture backgroundComponent;

	public Texture2D iPadBackground;
	public Texture2D iPhoneBackground;
	
	// Use this for initialization
	void Start () {

		// Long side over short side, so the value is at least 1 in either orientation. For
		// example, 1136x640 gives 1.775, which selects iPhoneBackground, and 2048x1536 gives 1.33,
		// which selects iPadBackground.
		float aspectRatio = (Screen.height > Screen.width) ?
			(float)Screen.height/Screen.width : (float)Screen.width/Screen.height;

		if (aspectRatio >= 1.5f) {
			backgroundComponent.mainTexture = iPhoneBackground;
		} else {
			backgroundComponent.mainTexture = iPadBackground;
		}

	}
}

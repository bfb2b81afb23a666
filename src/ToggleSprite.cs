using UnityEngine;
using UnityEngine.UI;

public class ToggleSprite : MonoBehaviour {

	public Sprite onSprite;
	public Sprite offSprite;
	public Image imageRenderer;

	/// <summary>
	/// Starts on the on icon until OnEnable reads the stored music state.
	/// </summary>
	void Awake () {
		imageRenderer = GetComponent<Image> ();
		imageRenderer.sprite = onSprite;// default state for sound to on if not from playerprefs takes default sprite as Image's Sprite.
	}

	void OnEnable() {
		// Without a StartGame instance the icon keeps whatever sprite it already has.
		if (StartGame.instance != null) {
			if (StartGame.music == StartGame.musicOff) // if it is off display deactivated button ellse display activated
				imageRenderer.sprite = offSprite;
			else
				imageRenderer.sprite = onSprite;	
		}
	}

	/// <summary>
	/// To toggle button Icon when sound is turned on or off.
	/// </summary>
	public void MusicToggleIcon () {
		if (StartGame.music == StartGame.musicOff) // if it is off display deactivated button ellse display activated
			imageRenderer.sprite = offSprite;
		else
			imageRenderer.sprite = onSprite;
	}
}

/*
 * Draws a full-screen colour overlay with a centred caption through OnGUI, fading it to opaque and
 * then back to transparent while it hands control to the mission handler of the active scene.
 * Initiate.Fade creates it and sets start, and OnGUI draws nothing until then. While fading out,
 * it calls that handler's advance method whenever alpha has reached 1. The handler's isfader flag,
 * or a level load, switches it to fading in. At alpha 0 it destroys its own GameObject and clears
 * the flag.
 */
using UnityEngine;

public class Fader : MonoBehaviour {
	public delegate void faderCompleteListener(shapeHandler chat);
	private faderCompleteListener afterFadecompleted;
	public static bool fadeComplete = false;
	public Texture aTexture;  
	private	shapeHandler shape;
	public bool start = false;
	/// <summary>
	/// Rate factor: multiplied by Time.deltaTime and used as the Lerp fraction each OnGUI call.
	/// </summary>
	public float fadeDamp;
	public string fadeScene;
	/// <summary>
	/// Starts at 0, so the overlay begins fully transparent.
	/// </summary>
	public float alpha = 0;
	public Color fadeColor;
	/// <summary>
	/// False by default, so a new fader first fades toward opaque.
	/// </summary>
	public bool isFadeIn;
	public string str;
	public void setfadeCompleteListener(faderCompleteListener read) {
		afterFadecompleted = read;
	}
	public faderCompleteListener getfadeCompleteListener() {
		return afterFadecompleted;
	}
	private Texture2D tex;

	/// <summary>
	/// The fade colour is drawn from one texture made here. The listener comes from the first
	/// active scene in this order. If none is active, it stays null.
	/// </summary>
	void Start() {
		tex = new Texture2D (1,1);
		tex.SetPixel (0,0,fadeColor);
		tex.Apply();
		if (startMissions.instance.ObjRestaurent.activeSelf) {
			setfadeCompleteListener (ChatHandler.Instance.readAfetrFader);
		} else if (startMissions.instance.ObjCoffeeshop.activeSelf) {
			setfadeCompleteListener (CoffeeShopHandler.Instance.readAfetrFader);
		} else if (startMissions.instance.ObjFaderHandler.activeSelf) {
			setfadeCompleteListener (FaderHandler.instance.readAfetrFader);
		} else if (startMissions.instance.ObjMissionThree.activeSelf) {
			setfadeCompleteListener (Mission3Handler.Instance.readAfetrFader);
		}
	}
	void OnGUI (){
		if (!start)
			return;
		// Only alpha changes; the label drawn after the texture is also tinted by GUI.color, so
		// the caption fades with the overlay.
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height), tex);
		Vector2 TextSize = GUI.skin.label.CalcSize (new GUIContent(str));
		GUIStyle thisStyle = GUI.skin.GetStyle("Label");
		thisStyle.alignment = TextAnchor.UpperCenter;
		thisStyle.fontSize = 30;
		thisStyle.fontStyle = FontStyle.Italic;	
		// Caption box is 800 wide, centred horizontally; e.g. on 1920x1080 with text 40 high the
		// rect is (560, 500, 800, 350).
		GUI.Label(new Rect(Screen.width / 2 - 400, Screen.height / 2 - TextSize.y, 800, 350), str, thisStyle);
		
		// Targets of -0.1 and 1.1 lie past the 0..1 checks below, so alpha actually crosses them
		// instead of creeping toward them. E.g. fadeDamp 3, deltaTime 0.02: t is 0.06 and alpha
		// goes from 0 to 0.066. Lerp clamps t at 1, so a large fadeDamp jumps straight to the
		// target. OnGUI can run several times per frame, and each run advances alpha again.
		if (isFadeIn)
			alpha = Mathf.Lerp(alpha, -0.1f, fadeDamp * Time.deltaTime);
		else
			alpha = Mathf.Lerp(alpha, 1.1f, fadeDamp * Time.deltaTime);

		// Only the first active scene in this chain is served. This order differs from Start and
		// also tests StartGame's objects.
		if (startMissions.instance.ObjRestaurent.activeSelf) {
			if (ChatHandler.Instance.isfader == true) {
				isFadeIn = true;
			}
			// Runs on every OnGUI call while alpha is at least 1 and isFadeIn is false, not just
			// once, until the handler raises isfader.
			if (alpha >= 1f && isFadeIn == false) {
				ChatHandler.Instance.setnextShpeFromSceneChanger();
			} else if (alpha <= 0f && isFadeIn == true) {
				// Destroy takes effect after the current frame's updates, so the flag reset on the
				// next line still runs.
				Destroy (gameObject);
				ChatHandler.Instance.isfader = false;
			} 
		} else if (startMissions.instance.ObjCoffeeshop.activeSelf) {
			if (CoffeeShopHandler.Instance.isfader == true) {
				isFadeIn = true;
			}
			if (alpha >= 1f && isFadeIn == false) {
				CoffeeShopHandler.Instance.setnextShpeFromSceneChanger();
			} else if (alpha <= 0f && isFadeIn == true) {
				Destroy (gameObject);
				CoffeeShopHandler.Instance.isfader = false;
			}
		} else if (StartGame.instance.ObjrestaurentOver.activeSelf) {
			if (Overhandler.Instance.isfader == true) {
				isFadeIn = true;
			}
			if (alpha >= 1f && isFadeIn == false) {
				Overhandler.Instance.setnextShpeFromSceneChanger();
			} else if (alpha <= 0f && isFadeIn == true) {
				Destroy (gameObject);
				Overhandler.Instance.isfader = false;
			}
		}  else if (startMissions.instance.ObjFaderHandler.activeSelf) {
			if (FaderHandler.instance.isfader == true) {
				isFadeIn = true;
			}
			if (alpha >= 1f && isFadeIn == false) {
				// The FaderHandler scene advances through SetScene rather than
				// setnextShpeFromSceneChanger.
				FaderHandler.instance.SetScene ();
			} else if (alpha <= 0f && isFadeIn == true) {
				Destroy (gameObject);
				FaderHandler.instance.isfader = false;
			}
		} else if (StartGame.instance.ObjCinemaHall.activeSelf) {
			if (CinemaHallHandler.Instance.isfader == true) {
				isFadeIn = true;
			}
			if (alpha >= 1f && isFadeIn == false) {
				CinemaHallHandler.Instance.setnextShpeFromSceneChanger();
			} else if (alpha <= 0f && isFadeIn == true) {
				Destroy (gameObject);
				CinemaHallHandler.Instance.isfader = false;
			}
		} else if (StartGame.instance.ObjTrafficSignal.activeSelf) {
			if (TrafficSignalHandler.Instance.isfader == true) {
				isFadeIn = true;
			}
			if (alpha >= 1f && isFadeIn == false) {
				TrafficSignalHandler.Instance.setnextShpeFromSceneChanger();
			} else if (alpha <= 0f && isFadeIn == true) {
				Destroy (gameObject);
				TrafficSignalHandler.Instance.isfader = false;
			}
		} else if (StartGame.instance.ObjMissionThree.activeSelf) {
			if (Mission3Handler.Instance.isfader == true) {
				isFadeIn = true;
			}
			if (alpha >= 1f && isFadeIn == false) {
				Mission3Handler.Instance.setnextShpeFromSceneChanger();
			} else if (alpha <= 0f && isFadeIn == true) {
				Destroy (gameObject);
				Mission3Handler.Instance.isfader = false;
			}
		}
	}
	/// <summary>
	/// Unity calls this after a scene load, so any load turns the overlay back toward transparent.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		isFadeIn = true;
	}
}

/*
 * Runs the in-mission menu layer. On enable it registers itself as the static instance, copies the
 * saved settings into its panel labels and activates the scene object for the saved mission. Its
 * public methods are button handlers for pause, restart, retry, home, win, gift boxes, purchases
 * and settings. Game state is held as which GameObjects are active. Handlers test activeSelf in a
 * fixed order to find the current mission and call that mission's handler singleton to reset or
 * advance it. Many objects are reached through StartGame.instance rather than this class's own
 * fields, and progress and one-time help flags live in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
public class startMissions : MonoBehaviour {
	public bool isPauseClicked;
	public bool isSettingClicked;
	/// <summary>
	/// Mission and sub-game roots; whether each one is active is the state the handlers below
	/// branch on.
	/// </summary>
	public GameObject ObjRestaurent, ObjPlayerSelction, ObjCoffeeshop, ObjRoomBg, ObjMinigameBall;
	public GameObject settingGameobj, ObjFaderHandler;
	/// <summary>
	/// Set in OnEnable and not cleared in OnDisable, so it keeps pointing at this object after it
	/// is disabled.
	/// </summary>
	public static startMissions instance = null;
	public GameObject ObjPaperToss, ObjTadoGame, ObjTrafficSignal, ObjCinemaHall, ObjCarKiss, ObjrateUs, ObjMissionThree;
	/// <summary>
	/// Static, so these flags are shared and outlive this object being disabled. isPauseEnable is
	/// cleared by home, pause, settings ok and retry.
	/// </summary>
	public static bool isPauseEnable, giftbox1Clicked, giftbox2Clicked, giftbox3Clicked, pack1Click, pack2Click, pack3Click;

	/// <summary>
	/// Copies the three setting states into StartGame's own settings panel, under child 4, so it
	/// matches once this layer closes. The third index selects the row: 0 music, 1 notification, 2
	/// facebook.
	/// </summary>
	void OnDisable () {
		if (StartGame.instance == null) {
			return;
		}
		if (StartGame.music.Equals (StartGame.musicOff)) {
			StartGame.instance.settingGameobj.transform.GetChild (4).GetChild (0).GetChild (0).GetChild (1).GetComponent<Text> ().text = "OFF";
		} else {
			StartGame.instance.settingGameobj.transform.GetChild (4).GetChild (0).GetChild (0).GetChild (1).GetComponent<Text> ().text = "ON";
		}
		if (StartGame.facebook.Equals (StartGame.facebookOff)) {
			StartGame.instance.settingGameobj.transform.GetChild (4).GetChild (0).GetChild (2).GetChild (1).GetComponent<Text> ().text = "OFF";
		} else {
			StartGame.instance.settingGameobj.transform.GetChild (4).GetChild (0).GetChild (2).GetChild (1).GetComponent<Text> ().text = "ON";
		}
		if (StartGame.notification.Equals (StartGame.notificationOff)) {
			StartGame.instance.settingGameobj.transform.GetChild (4).GetChild (0).GetChild (1).GetChild (1).GetComponent<Text> ().text = "OFF";
		} else {
			StartGame.instance.settingGameobj.transform.GetChild (4).GetChild (0).GetChild (1).GetChild (1).GetComponent<Text> ().text = "ON";
		}
	}

	void OnEnable () {
		// Assigned before anything else so code running during this enable can already reach
		// startMissions.instance.
		instance = this;

		// Same rows as in OnDisable but under child 1 of this panel. The Click* toggles read these
		// labels as the current state, so the labels must be refreshed here.
		if (StartGame.music.Equals (StartGame.musicOff)) {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (0).GetChild (1).GetComponent<Text> ().text = "OFF";
		} else {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (0).GetChild (1).GetComponent<Text> ().text = "ON";
		}
		if (StartGame.facebook.Equals (StartGame.facebookOff)) {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (2).GetChild (1).GetComponent<Text> ().text = "OFF";
		} else {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (2).GetChild (1).GetComponent<Text> ().text = "ON";
		}
		if (StartGame.notification.Equals (StartGame.notificationOff)) {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (1).GetChild (1).GetComponent<Text> ().text = "OFF";
		} else {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (1).GetChild (1).GetComponent<Text> ().text = "ON";
		}

		// A missing key counts as mission1. A value other than the three shown activates no scene.
		// Mission1 opens StartGame's restaurant root, either the perfect or the over story.
		string missionSelected = PlayerPrefs.GetString ("mission", "mission1");
		if (missionSelected.Equals ("mission1")) {
			if (StartGame.story.Equals (StartGame.storyPefect)) {
				StartGame.instance.Objrestaurent.SetActive (true);
			}
			if (StartGame.story.Equals (StartGame.storyOver)) {
				StartGame.instance.ObjrestaurentOver.SetActive (true);
			}
				
		} 
		if (missionSelected.Equals ("mission2")) {
			ObjCoffeeshop.SetActive (true);
		} 
		  
		if (missionSelected.Equals ("mission3")) {
			ObjMissionThree.SetActive (true);
		} 
	}
	public void clickRestart () {
		// Only stored here; no PlayerPrefs.Save follows.
		PlayerPrefs.SetInt ("rmsRestart", 1);
		isPauseClicked = false;
		// The over story restarts into the minigame by hiding this layer. The chain below is still
		// checked afterwards.
		if (StartGame.instance.ObjrestaurentOver.activeSelf) {
			gameObject.SetActive (false);
			StartGame.instance.ObjrestaurentOver.SetActive (false);
			StartGame.instance.objMinigame.SetActive (true);
		}
		if (startMissions.instance.ObjRestaurent.activeSelf) {
			// Sub-games that sit over a mission are closed before that mission's handler is reset.
			if (ObjRoomBg.activeSelf) {
				ObjRoomBg.SetActive (false);
			}
			// Disable runs before enable so the handler restarts from its initial state; only the
			// first active mission in this chain is reset.
			ChatHandler.Instance.OnDisableCustom ();
			ChatHandler.Instance.OnEnableCustom ();

		} else if (startMissions.instance.ObjCoffeeshop.activeSelf) {
			CoffeeShopHandler.Instance.OnDisableCustom ();
			CoffeeShopHandler.Instance.OnEnableCustom ();
		} else if (startMissions.instance.ObjCinemaHall.activeSelf) {
			if (ObjTadoGame.activeSelf) {
				ObjTadoGame.SetActive (false);
			}
			CinemaHallHandler.Instance.OnDisableCustom ();
			CinemaHallHandler.Instance.OnEnableCustom ();
		} else if (startMissions.instance.ObjMissionThree.activeSelf) {
			if (ObjPaperToss.activeSelf) {
				ObjPaperToss.SetActive (false);
			}
			Mission3Handler.Instance.OnDisableCustom ();
			Mission3Handler.Instance.OnEnableCustom ();
		} else if (startMissions.instance.ObjTrafficSignal.activeSelf) {

			TrafficSignalHandler.Instance.OnDisableCustom ();
			TrafficSignalHandler.Instance.OnEnableCustom ();
		}
	}
	/// <summary>
	/// Hides every mission and sub-game root that is active, plus rate-us, then returns to scene1.
	/// </summary>
	public void clickHome () {

		if (StartGame.instance.Objrestaurent.activeSelf) {
			StartGame.instance.Objrestaurent.SetActive (false);
		}
		if (StartGame.instance.ObjCoffeeshop.activeSelf) {
			StartGame.instance.ObjCoffeeshop.SetActive (false);
		}
		if (StartGame.instance.ObjRoomBg.activeSelf) {
			StartGame.instance.ObjRoomBg.SetActive (false);
		}
		if (StartGame.instance.ObjrestaurentOver.activeSelf) {
			StartGame.instance.ObjrestaurentOver.SetActive (false);
		} 
		if (StartGame.instance.ObjCinemaHall.activeSelf) {
			StartGame.instance.ObjCinemaHall.SetActive (false);
		}  
		if (StartGame.instance.ObjTrafficSignal.activeSelf) {
			StartGame.instance.ObjTrafficSignal.SetActive (false);
		}
		if (StartGame.instance.ObjMissionThree.activeSelf) {
			StartGame.instance.ObjMissionThree.SetActive (false);
		}
		if (StartGame.instance.ObjPaperToss.activeSelf) {
			StartGame.instance.ObjPaperToss.SetActive (false);
		} 
		if (StartGame.instance.ObjTadoGame.activeSelf) {
			StartGame.instance.ObjTadoGame.SetActive (false);
		}  
		if (StartGame.instance.ObjCarKiss.activeSelf) {
			StartGame.instance.ObjCarKiss.SetActive (false);
		} 
		if (StartGame.instance.ObjRateUs.activeSelf) {
			StartGame.instance.ObjRateUs.SetActive (false);
		}

		isPauseEnable = false;
		gameObject.SetActive (false);
		StartGame.instance.scene1.SetActive (true);
	}
	/// <summary>
	/// Resumes play: hides the pause menu and clears both pause flags.
	/// </summary>
	public void Clickpause () {
		StartGame.instance.ObjPuaseMenu.SetActive (false);
		isPauseEnable = false;
		isPauseClicked = false;
	}
	public void clickStore () {

		StartGame.instance.objStore.SetActive (true);
	}
	/// <summary>
	/// Differs from clickHome: rate-us is left as it is, isPauseEnable is not cleared, and it
	/// returns to player selection instead of scene1.
	/// </summary>
	public void gameOverClickhome () {
		if (StartGame.instance.Objrestaurent.activeSelf) {
			StartGame.instance.Objrestaurent.SetActive (false);
		}
		if (StartGame.instance.ObjCoffeeshop.activeSelf) {
			StartGame.instance.ObjCoffeeshop.SetActive (false);
		}
		if (StartGame.instance.ObjRoomBg.activeSelf) {
			StartGame.instance.ObjRoomBg.SetActive (false);
		}
		if (StartGame.instance.ObjrestaurentOver.activeSelf) {
			StartGame.instance.ObjrestaurentOver.SetActive (false);
		} 
		if (StartGame.instance.ObjMissionThree.activeSelf) {
			StartGame.instance.ObjMissionThree.SetActive (false);
		}
		if (StartGame.instance.ObjTadoGame.activeSelf) {
			StartGame.instance.ObjTadoGame.SetActive (false);
		}  
		if (StartGame.instance.ObjPaperToss.activeSelf) {
			StartGame.instance.ObjPaperToss.SetActive (false);
		}  
		if (StartGame.instance.ObjCinemaHall.activeSelf) {
			StartGame.instance.ObjCinemaHall.SetActive (false);
		}  
		if (StartGame.instance.ObjTrafficSignal.activeSelf) {
			StartGame.instance.ObjTrafficSignal.SetActive (false);
		}  
		if (StartGame.instance.ObjCarKiss.activeSelf) {
			StartGame.instance.ObjCarKiss.SetActive (false);
		}  


		gameObject.SetActive (false);
		ObjPlayerSelction.SetActive (true);
	}
	/// <summary>
	/// Turning a root off and on again makes Unity call its scripts' OnDisable and OnEnable, which
	/// restarts that scene.
	/// </summary>
	public void gameOverClickRetry () {
		isPauseEnable = false;
		if (ObjRestaurent.activeSelf) {
			ObjRestaurent.SetActive (false);
			ObjRestaurent.SetActive (true);
		} else if (ObjCoffeeshop.activeSelf) {
			ObjCoffeeshop.SetActive (false);
			ObjCoffeeshop.SetActive (true);
		} 
		// Over story retries through the minigame and hides this layer, matching clickRestart.
		if (StartGame.instance.ObjrestaurentOver.activeSelf) {
			gameObject.SetActive (false);
			StartGame.instance.ObjrestaurentOver.SetActive (false);
			StartGame.instance.objMinigame.SetActive (true);
		} 
		// PaperToss is tested before MissionThree because it opens while MissionThree stays
		// active. In that case only the paper toss restarts.
		if (ObjPaperToss.activeSelf) {
			ObjPaperToss.SetActive (false);
			ObjPaperToss.SetActive (true);
		} else if (ObjTrafficSignal.activeSelf) {
			ObjTrafficSignal.SetActive (false);
			ObjTrafficSignal.SetActive (true);
		} else if (ObjCinemaHall.activeSelf) {
			ObjCinemaHall.SetActive (false);
			ObjCinemaHall.SetActive (true);
		} else if (ObjMissionThree.activeSelf) {
			ObjMissionThree.SetActive (false);
			ObjMissionThree.SetActive (true);
		} 
	}
	/// <summary>
	/// If ObjCarKiss is active, mission three ends here: rate-us opens and this object stays
	/// active. Every other case, including closing rate-us, hides this object and opens
	/// objMellerexMission.
	/// </summary>
	public void gameWinClick () {
		// Set only when rate-us opens; it alone keeps this layer up and objMellerexMission closed.
		bool rateUsOpened = false;
		if (ObjRestaurent.activeSelf) {
			ObjRestaurent.SetActive (false);
			ObjRoomBg.SetActive (false);
		}

		if (ObjCoffeeshop.activeSelf) {
			ObjCoffeeshop.SetActive (false);
		}

		if (StartGame.instance.ObjMissionThree.activeSelf) {
			StartGame.instance.ObjMissionThree.SetActive (false);
		}
		if (StartGame.instance.ObjTadoGame.activeSelf) {
			StartGame.instance.ObjTadoGame.SetActive (false);
		}

		if (StartGame.instance.ObjPaperToss.activeSelf) {
			StartGame.instance.ObjPaperToss.SetActive (false);
		} 
		if (StartGame.instance.ObjCinemaHall.activeSelf) {
			StartGame.instance.ObjCinemaHall.SetActive (false);
		} 
		if (StartGame.instance.ObjTrafficSignal.activeSelf) {
			StartGame.instance.ObjTrafficSignal.SetActive (false);
		} 
		// Checked before ObjRateUs, so the click that ends mission three opens rate-us and the
		// next click, from rate-us, takes the else branch.
		if (StartGame.instance.ObjCarKiss.activeSelf) {
			StartGame.instance.ObjCarKiss.SetActive (false);
			rateUsOpened = true;
			StartGame.instance.ObjRateUs.SetActive (true);
		}  else if (StartGame.instance.ObjRateUs.activeSelf) {
			StartGame.instance.ObjRateUs.SetActive (false);
		} 

		if (!rateUsOpened) {
			gameObject.SetActive (false);
			StartGame.instance.objMellerexMission.SetActive (true);
		}
	}
	/// <summary>
	/// Logs the empty-hand choice and saves the m2emptyhand flag to disk at once. This box never
	/// shows the currency help.
	/// </summary>
	public void giftboxClick1 () {
		flurryAdapter.Instance.eventFlurry("Gift purchased : empty");
		PlayerPrefs.SetInt("m2emptyhand",1);
		PlayerPrefs.Save ();
		giftbox1Clicked = true;
		if (CoffeeShopHandler.Instance != null) {
			CoffeeShopHandler.Instance.clickedGiftBox ();
		}
	}
	/// <summary>
	/// rmsMoneyHelp is shared with giftboxClick3, so the help shows once across both boxes. On that
	/// first click the box is chosen but not applied here; clickHelpOk applies it. GetInt returns 0
	/// when the key is missing.
	/// </summary>
	public void giftboxClick2 () {
		// E.g. first click ever: the key is missing, countMsg is 0, the help opens and the key
		// becomes 1. A later click reads 1 and applies the box directly.
		flurryAdapter.Instance.eventFlurry("Gift purchased : chocolates");
		int countMsg = 0;
		if (PlayerPrefs.GetInt ("rmsMoneyHelp") != 0) {
			countMsg = PlayerPrefs.GetInt ("rmsMoneyHelp");
		}
		// Set before either path, so clickedGiftBox sees this box chosen whether it runs now or
		// from clickHelpOk.
		giftbox2Clicked = true;
		if (countMsg == 0) {
			StartGame.instance.objMenuCurrencyHelp.SetActive (true);
			PlayerPrefs.SetInt ("rmsMoneyHelp", countMsg + 1);
		}
		if (countMsg != 0) {
			if (CoffeeShopHandler.Instance != null) {
				CoffeeShopHandler.Instance.clickedGiftBox ();
			}
		}
	}
	/// <summary>
	/// Closing the help applies the box that opened it, chosen by its click, in the coffee shop.
	/// </summary>
	public void clickHelpOk () {
		StartGame.instance.objMenuCurrencyHelp.SetActive (false);
		if (CoffeeShopHandler.Instance != null) {
			CoffeeShopHandler.Instance.clickedGiftBox ();
		}	
	}
	/// <summary>
	/// Same flow as giftboxClick2 for the flower box; with rmsMoneyHelp already non-zero,
	/// clickedGiftBox runs at once.
	/// </summary>
	public void giftboxClick3 () {
		flurryAdapter.Instance.eventFlurry("Gift purchased : flower");
		int countMsg = 0;
		if (PlayerPrefs.GetInt ("rmsMoneyHelp") != 0) {
			countMsg = PlayerPrefs.GetInt ("rmsMoneyHelp");
		}
		giftbox3Clicked = true;
		if (countMsg == 0) {
			StartGame.instance.objMenuCurrencyHelp.SetActive (true);
			// Written without PlayerPrefs.Save, unlike giftboxClick1, so it reaches disk whenever
			// PlayerPrefs is next saved.
			PlayerPrefs.SetInt ("rmsMoneyHelp", countMsg + 1);
		}
		if (countMsg != 0) {
			if (CoffeeShopHandler.Instance != null) {
				CoffeeShopHandler.Instance.clickedGiftBox ();
			}
		}
	}
	public void PackPurchase(string productId) {
		// Passes productId through unchanged; Inapp.Instance must exist, as it is not null-checked
		// here.
		Inapp.Instance.PurchaseProduct (productId);
	}
	/// <summary>
	/// Separate ifs, not else-if: each active scene among the three is told about the back press.
	/// Only the cinema hall handler is null-checked.
	/// </summary>
	public void backClickedInapp () {
		if (StartGame.instance.ObjCoffeeshop.activeSelf) {
			CoffeeShopHandler.Instance.clickedInappBack ();
		}
		if (StartGame.instance.ObjTrafficSignal.activeSelf) {
			TrafficSignalHandler.Instance.clickedInappBack ();
		}
		if (StartGame.instance.ObjCinemaHall.activeSelf) {
			if (CinemaHallHandler.Instance != null) {
				CinemaHallHandler.Instance.clickedInappBack ();
			}
		}
	}
	/// <summary>
	/// Hides the ball minigame before letting the coffee shop handler continue.
	/// </summary>
	public void clickedMinigameContinue () {
		ObjMinigameBall.SetActive (false);
		if (CoffeeShopHandler.Instance != null) {
			CoffeeShopHandler.Instance.clickedMinigame ();
		}
	}
	public void ClickMusic () {
		Debug.Log ( "text===="+settingGameobj.transform.GetChild (1).GetChild (0).GetChild (0).GetChild (1).GetComponent<Text> ().text);
		// The label text, not StartGame.music, decides the current state, so it must match the
		// stored value that OnEnable copied in.
		if (settingGameobj.transform.GetChild (1).GetChild (0).GetChild (0).GetChild (1).GetComponent<Text> ().text.Equals ("ON")) {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (0).GetChild (1).GetComponent<Text> ().text = "OFF";
			// Only restaurant or coffee shop background audio is stopped or started here, and only
			// when a clip is assigned.
			if (instance.ObjRestaurent.activeSelf && ChatHandler.Instance.audioBg.clip !=null) {
				ChatHandler.Instance.audioBg.Stop ();
			} else if (instance.ObjCoffeeshop.activeSelf && CoffeeShopHandler.Instance.audioBg.clip !=null) {
				CoffeeShopHandler.Instance.audioBg.Stop ();
			}
			StartGame.music = StartGame.musicOff;
		} else {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (0).GetChild (1).GetComponent<Text> ().text = "ON";
			if (instance.ObjRestaurent.activeSelf && ChatHandler.Instance.audioBg.clip !=null) {
				ChatHandler.Instance.audioBg.Play ();
			} else if (instance.ObjCoffeeshop.activeSelf && CoffeeShopHandler.Instance.audioBg.clip !=null) {
				CoffeeShopHandler.Instance.audioBg.Play ();
			}
			StartGame.music = StartGame.musicOn;
		}
	}
	public void ClickNotifiaction () {
		// Same toggle pattern as music: flips the notification label and stores the matching
		// StartGame value.
		if (settingGameobj.transform.GetChild (1).GetChild (0).GetChild (1).GetChild (1).GetComponent<Text> ().text.Equals ("ON")) {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (1).GetChild (1).GetComponent<Text> ().text = "OFF";
			StartGame.notification = StartGame.notificationOff;
		} else {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (1).GetChild (1).GetComponent<Text> ().text = "ON";
			StartGame.notification = StartGame.notificationOn;
		}
	}
	public void ClickFacebook () {
		// Flips the facebook label and stores the matching StartGame value.
		if (settingGameobj.transform.GetChild (1).GetChild (0).GetChild (2).GetChild (1).GetComponent<Text> ().text.Equals ("ON")) {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (2).GetChild (1).GetComponent<Text> ().text = "OFF";
			StartGame.facebook = StartGame.facebookOff;
		} else {
			settingGameobj.transform.GetChild (1).GetChild (0).GetChild (2).GetChild (1).GetComponent<Text> ().text = "ON";
			StartGame.facebook = StartGame.facebookOn;
		}
	}
	/// <summary>
	/// Closes the settings panel and clears both the settings flag and the shared pause flag.
	/// </summary>
	public void ClickSettingOk () {
		isSettingClicked = false;
		isPauseEnable = false;
		settingGameobj.SetActive (false);
	}
	/// <summary>
	/// Steps mission three forward one stage per call. The first branch whose active object and
	/// round match wins. Rounds come from PlayerPrefs m3home and m3movie, with 0 when absent. E.g.
	/// with m3home 0, mission three opens the paper toss above it. With m3home 1, the next calls
	/// close the paper toss, then swap to the traffic signal. The calls after that move to the
	/// cinema hall, open and close the tado game according to m3movie, and finish at the car kiss
	/// scene.
	/// </summary>
	public void HandleMissionThreeSubMission() {
		int homeRound = PlayerPrefs.GetInt ("m3home", 0);
		int movieRound = PlayerPrefs.GetInt ("m3movie", 0);
		if (ObjMissionThree.activeSelf && homeRound == 0) {
			ObjPaperToss.SetActive (true);
			Mission3Handler.Instance.setnextShpeFromSceneChanger ();
		} else if (ObjPaperToss.activeSelf && homeRound == 1) {
			ObjPaperToss.SetActive (false);
			Mission3Handler.Instance.setnextShpeFromSceneChanger ();
		}else if (ObjMissionThree.activeSelf && homeRound == 1) {
			ObjMissionThree.SetActive (false);
			ObjTrafficSignal.SetActive (true);
		} else if (ObjTrafficSignal.activeSelf) {
			ObjTrafficSignal.SetActive (false);
			ObjCinemaHall.SetActive (true);
		} else if (ObjCinemaHall.activeSelf && movieRound == 0) {
			ObjTadoGame.SetActive (true);
			CinemaHallHandler.Instance.setnextShpeFromSceneChanger ();
		}else if (ObjTadoGame.activeSelf && movieRound == 1) {
			ObjTadoGame.SetActive (false);
			CinemaHallHandler.Instance.setnextShpeFromSceneChanger ();
		}else if (ObjCinemaHall.activeSelf && movieRound == 1) {
			ObjCinemaHall.SetActive (false);
			ObjCarKiss.SetActive (true);
		}
	} 
	/// <summary>
	/// Must be started with StartCoroutine. WaitForSeconds uses scaled time, so with Time.timeScale
	/// at 0 the object is never hidden.
	/// </summary>
	IEnumerator DisableObjectAfterDelay (float time, GameObject objToOff) {
		yield return new WaitForSeconds (time);
		objToOff.SetActive (false);

	}
}

/*
 * Runs the cinema-hall story scene. On enable it resets the panels and saved flags, builds lookup
 * tables for speech bubbles, expressions and clip lengths, reads the "m3movie" story and queues a
 * job on StartGame's shared list. Each job calls back readNextShapeFromJob, which stores the next
 * shape and raises reset. Update then dispatches on the shape's type once, provided the game is
 * not paused and isCinemaMissionComplete is false. Handlers show dialogue bubbles and expressions,
 * build decision buttons, move characters and branch on conditions, and many of them queue the
 * next job, so the story advances only while some step keeps queuing. The pause and settings
 * panels hold the flow through the shared pause flag, and the bank panel and the mini game hold it
 * through isCinemaMissionComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CinemaHallHandler : MonoBehaviour {

	public Texture atexture;
	public GameObject settingGameobj, pauseGameobj, gameOverobj, gameWinobj, inappObj;
	public const int mellerexIndex = 0, chikuIndex = 1;
	public RectTransform Bg, tables, tableBar;
	float top, bottom;
	public GameObject hotGirlStandObj, hotGirlObj, mellerexPopcornObj, tadoMiniGame;
	/// <summary>
	/// Set by receiveCharacterTransition for "HotGirl". While it is true, Update walks
	/// hotGirlStandObj toward destTranssform2_HotGirl and clears the flag on arrival.
	/// </summary>
	public bool isReceiveCharacterTransitionHotGirl;
	public GameObject[] mellerexBubbles;
	/// <summary>
	/// Rebuilt on each enable from the matching array and keyed by array position. The dialogue's
	/// type number picks the bubble, so a type outside the array's range throws on lookup.
	/// </summary>
	Dictionary<int,GameObject> mellerexBubblesDictonary;
	public GameObject[] chikuBubbles;
	Dictionary<int,GameObject> chikuBubblesDictonary;
	public GameObject[] public1Bubbles;
	Dictionary<int,GameObject> public1BubblesDictonary;
	public GameObject[] public2Bubbles;
	Dictionary<int,GameObject> public2BubblesDictonary;
	public GameObject[] mellerexExpressions;
	/// <summary>
	/// Keyed by the lower-cased object name, so changeExpressions matches expression names without
	/// regard to case. Two objects whose names differ only in case make the Add during enable
	/// throw.
	/// </summary>
	Dictionary<string, GameObject> mellerexExp;
	public GameObject[] chikuExpressions;
	Dictionary<string, GameObject> chikuExp;
	/// <summary>
	/// Index of the chosen decision option. It stays -1 until setSelectedOption runs, and send
	/// reads it as a list index.
	/// </summary>
	int selectedIndex = -1;
	public bool fromReadAfterFader;
	public string scene;
	public Color myColor;
	public Animator anim;
	public GameObject giftBoxheader,giftObj,giftBox,fade,sceneChanger,SendObj,RecieveObj,mellerex,Chiku,lightsObj;
	public StoryPicker stropick;
	/// <summary>
	/// nextShape is the shape most recently handed over by a job. Update, pauseGame and the
	/// decision and condition handlers all read it.
	/// </summary>
	APShapeElement nextShape, parentShape;
	shapeHandler cuureshape;
	public GameObject[] OptionObj;
	public GameObject optionRect,optionContainer;
	/// <summary>
	/// Assigned in both enable methods, so it refers to the most recently enabled handler.
	/// </summary>
	public static CinemaHallHandler Instance;
	bool isReceiveCharacterTransitionMellerex;
	public Transform destTranssform1_HotGirl, destTranssform2_HotGirl;
	public Transform destTranssform1_Mellerex, destTranssform2_Mellerex;

	/// <summary>
	/// startPoint is Mellerex's position captured on enable and restored after the popcorn walk.
	/// endPoint is the target chosen by receiveCharacterTransition.
	/// </summary>
	Vector3 startPoint, endPoint;
	float journeyLength;

	public AudioSource audio, audioBg,audioSfx;
	public AudioClip[] clips;
	Dictionary<string, float>  clipsDictionary;      //clip lengths so the voice overs in dialogue shapes play till the end
	shapeHandler shape;
	/// <summary>
	/// Voice-over length of the current Dialogue, taken from clipsDictionary and passed to each new
	/// job.
	/// </summary>
	float lenght;
	/// <summary>
	/// Raised by readNextShapeFromJob and lowered at the end of Update's dispatch, so each callback
	/// is handled once. While the game is paused it stays raised, and the shape is handled after
	/// resuming.
	/// </summary>
	bool reset;
	/// <summary>
	/// isCinemaMissionComplete blocks Update's dispatch while the bank panel or the mini game is
	/// open. isDecisionReceive and isDecisionSelected drive panOut and panIn each frame.
	/// </summary>
	bool isDecisionReceive, isCinemaMissionComplete,isDecisionSelected;
	string selectedText;
	APShapeElement prevshape;
	public bool isfader;
	public static bool isPause = false;
	/// <summary>
	/// Shared copy of the numeric price from the last numeric RectConditionalChooser.
	/// </summary>
	public static int conditionlValue;
	public bool miniGameResult;
	/// <summary>
	/// The Mellerex sprite that the current walk moves, chosen in receiveCharacterTransition.
	/// </summary>
	GameObject activeMellerex;

	public bool istrue;
	GameObject[] decisionObjects;

	void Start () {
		
		}

	/// <summary>
	/// Disposes every queued job and empties StartGame's shared list, so no callback reaches this
	/// handler after it is disabled. It then stops both audio sources if they hold a clip.
	/// </summary>
	void OnDisable(){
		for (int i = 0; i < StartGame.instance.jobsList.Count; i++) {
			job j = (job)StartGame.instance.jobsList [i];
			j.DisposeJob ();
		}
		StartGame.instance.jobsList.Clear ();
		if (audioBg != null && audioBg.clip != null) {
			audioBg.Stop ();
		}

		if (audio != null && audio.clip != null) {
			audio.Stop ();

		}
	}

	/// <summary>
	/// Same teardown as OnDisable for callers that hide the scene by hand. It also hides every
	/// speech bubble.
	/// </summary>
	public void OnDisableCustom(){
		for (int i = 0; i < StartGame.instance.jobsList.Count; i++) {
			job j = (job)StartGame.instance.jobsList [i];
			j.DisposeJob ();
		}
		clearChatObjects ();
		StartGame.instance.jobsList.Clear ();
		if (audioBg != null && audioBg.clip != null) {
			audioBg.Stop ();
		}
		if (audio != null && audio.clip != null) {
			audio.Stop ();
		}
	}
	/// <summary>
	/// Prepares a fresh run. It hides the panels, clears pause state, resets "tadofirstattempt",
	/// "dontbuypopcorn" and "m3movie" to 0, restores character positions, starts the looping
	/// background track, rebuilds the lookup tables and queues the first story job. The tables are
	/// filled before the story is read because the first Dialogue's length comes from
	/// clipsDictionary.
	/// </summary>
	void OnEnable () {
		pauseGameobj.SetActive (false);
		settingGameobj.SetActive (false);
		gameOverobj.SetActive (false);
		gameWinobj.SetActive (false);
		startPoint = mellerex.transform.localPosition;
		lightsObj.SetActive (true);
		startMissions.instance.isPauseClicked = false;
		startMissions.instance.isSettingClicked = false;
		startMissions.isPauseEnable = false;
		PlayerPrefs.SetInt ("tadofirstattempt", 0);
		PlayerPrefs.Save ();
		PlayerPrefs.SetInt ("dontbuypopcorn", 0);
		PlayerPrefs.Save ();

		Instance = this;
		// Destroy is deferred to the end of the frame, so childCount does not shrink during the
		// loop and every leftover option button from an earlier run is removed.
		for (int i = 0; i < optionContainer.transform.childCount; i++) {
			Destroy (optionContainer.transform.GetChild (i).gameObject);
		}
		hotGirlObj.SetActive (false);
		hotGirlStandObj.transform.localPosition = destTranssform1_HotGirl.localPosition;
		hotGirlStandObj.SetActive (true);
		mellerexPopcornObj.transform.localPosition = destTranssform2_Mellerex.localPosition;
		isReceiveCharacterTransitionMellerex = false;
		PlayerPrefs.SetInt ("m3movie",0);
		PlayerPrefs.Save ();
		fromReadAfterFader = false;
		reset = false;
		audioBg.clip = Resources.Load<AudioClip> ("sounds/BGSounds/movieBG");
		audioBg.Play ();
		audioBg.loop = true;

		// Volume follows the global music setting: 0.5 when music is on, silent otherwise.
		if (StartGame.music == StartGame.musicOn) {
			if (audioBg.clip != null) {
				audioBg.volume = 0.5f;
			}
		} else {
			if (audioBg.clip != null) {
				audioBg.volume = 0f;
			}
		}

		//This will fill the audio clip dictionary required for popups to remain up till the end time.
		clipsDictionary = new Dictionary<string, float> ();
		clipsDictionary.Clear ();
		// Clip names must be unique. Dictionary.Add throws on a repeated name, and the rest of the
		// enable setup would not run.
		for (int i = 0; i < clips.Length; i++) {
			clipsDictionary.Add (clips [i].name, clips [i].length);
		}

		mellerexBubblesDictonary= new Dictionary<int,GameObject>();
		mellerexBubblesDictonary.Clear ();
		for (int i = 0; i < mellerexBubbles.Length ; i++) {
			mellerexBubblesDictonary.Add (i,mellerexBubbles[i]);
		}

		mellerexExp = new Dictionary<string, GameObject>();
		mellerexExp.Clear ();
		for (int i = 0; i < mellerexExpressions.Length; i++) {
			mellerexExp.Add(mellerexExpressions[i].name.ToLower (), mellerexExpressions[i]);
		}

		chikuBubblesDictonary= new Dictionary<int,GameObject>();
		chikuBubblesDictonary.Clear ();
		for (int i = 0; i < chikuBubbles.Length ; i++) {
			chikuBubblesDictonary.Add (i,chikuBubbles[i]);
		}

		chikuExp = new Dictionary<string, GameObject>();
		chikuExp.Clear ();
		for (int i = 0; i < chikuExpressions.Length; i++) {
			chikuExp.Add(chikuExpressions[i].name.ToLower (), chikuExpressions[i]);
		}
		public1BubblesDictonary= new Dictionary<int,GameObject>();
		public1BubblesDictonary.Clear ();
		for (int i = 0; i < public1Bubbles.Length ; i++) {
			public1BubblesDictonary.Add (i,public1Bubbles[i]);
		}

		public2BubblesDictonary= new Dictionary<int,GameObject>();
		public2BubblesDictonary.Clear ();
		for (int i = 0; i < public2Bubbles.Length ; i++) {
			public2BubblesDictonary.Add (i,public2Bubbles[i]);
		}

		shape = StoryPicker.getInstance ().ReadStory ("m3movie", 0, 0, "native");
		Debug.Log ("current shape===" + shape.getCurrentShape() );
		lenght = 0f;
		// Only a Dialogue carries a voice-over, and its name must be a key of clipsDictionary or
		// the lookup throws. Other shapes start with a length of 0.
		if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
			lenght = clipsDictionary [((Dialogue)shape.getCurrentShape ()).getVoiceOver()];
		}
		// The job gets readNextShapeFromJob both in its constructor and through setReadNextShape.
		// It goes on StartGame's shared list, where OnDisable can dispose it.
		job j = new job (shape, shape.getCurrentShape ().GetTime (), new job.ReadNextShape (readNextShapeFromJob), true, lenght,clipsDictionary);
		j.setReadNextShape (new job.ReadNextShape (readNextShapeFromJob));
		StartGame.instance.jobsList.Add (j);
	}

	/// <summary>
	/// Re-runs the enable setup for callers that show the scene by hand. Unlike OnEnable, it leaves
	/// the background track alone.
	/// </summary>
	public void OnEnableCustom(){
	
		pauseGameobj.SetActive (false);
		settingGameobj.SetActive (false);
		gameOverobj.SetActive (false);
		gameWinobj.SetActive (false);
		lightsObj.SetActive (true);
		startMissions.instance.isPauseClicked = false;
		startMissions.instance.isSettingClicked = false;
		startMissions.isPauseEnable = false;
		startPoint = mellerex.transform.localPosition;

		Instance = this;
		for (int i = 0; i < optionContainer.transform.childCount; i++) {
			Destroy (optionContainer.transform.GetChild (i).gameObject);
		}
		hotGirlObj.SetActive (false);
		hotGirlStandObj.transform.localPosition = destTranssform1_HotGirl.localPosition;
		hotGirlStandObj.SetActive (true);
		mellerexPopcornObj.transform.localPosition = destTranssform2_Mellerex.localPosition;
		isReceiveCharacterTransitionMellerex = false;
		PlayerPrefs.SetInt ("m3movie",0);
		PlayerPrefs.Save ();
		PlayerPrefs.SetInt ("tadofirstattempt", 0);
		PlayerPrefs.Save ();
		PlayerPrefs.SetInt ("dontbuypopcorn", 0);
		PlayerPrefs.Save ();
		fromReadAfterFader = false;
		reset = false;
		//This will fill the audio clip dictionary required for popups to remain up till the end time.
		clipsDictionary = new Dictionary<string, float> ();
		clipsDictionary.Clear ();
		for (int i = 0; i < clips.Length; i++) {
			clipsDictionary.Add (clips [i].name, clips [i].length);
		}

		mellerexBubblesDictonary= new Dictionary<int,GameObject>();
		mellerexBubblesDictonary.Clear ();
		for (int i = 0; i < mellerexBubbles.Length ; i++) {
			mellerexBubblesDictonary.Add (i,mellerexBubbles[i]);
		}

		mellerexExp = new Dictionary<string, GameObject>();
		mellerexExp.Clear ();
		for (int i = 0; i < mellerexExpressions.Length; i++) {
			mellerexExp.Add(mellerexExpressions[i].name.ToLower (), mellerexExpressions[i]);
		}

		chikuBubblesDictonary= new Dictionary<int,GameObject>();
		chikuBubblesDictonary.Clear ();
		for (int i = 0; i < chikuBubbles.Length ; i++) {
			chikuBubblesDictonary.Add (i,chikuBubbles[i]);
		}

		chikuExp = new Dictionary<string, GameObject>();
		chikuExp.Clear ();
		for (int i = 0; i < chikuExpressions.Length; i++) {
			chikuExp.Add(chikuExpressions[i].name.ToLower (), chikuExpressions[i]);
		}
		public1BubblesDictonary= new Dictionary<int,GameObject>();
		public1BubblesDictonary.Clear ();
		for (int i = 0; i < public1Bubbles.Length ; i++) {
			public1BubblesDictonary.Add (i,public1Bubbles[i]);
		}

		public2BubblesDictonary= new Dictionary<int,GameObject>();
		public2BubblesDictonary.Clear ();
		for (int i = 0; i < public2Bubbles.Length ; i++) {
			public2BubblesDictonary.Add (i,public2Bubbles[i]);
		}

		shape = StoryPicker.getInstance ().ReadStory ("m3movie", 0, 0, "native");
		Debug.Log ("current shape===" + shape.getCurrentShape() );
		lenght = 0f;
		if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
			lenght = clipsDictionary [((Dialogue)shape.getCurrentShape ()).getVoiceOver()];
		}
		job j = new job (shape, shape.getCurrentShape ().GetTime (), new job.ReadNextShape (readNextShapeFromJob), true, lenght,clipsDictionary);
		j.setReadNextShape (new job.ReadNextShape (readNextShapeFromJob));
		StartGame.instance.jobsList.Add (j);
	}


	public void configureChat(string chatId, shapeHandler chat) {

	}
	void Update () {
		// Dispatches one shape per callback. The pause flag and isCinemaMissionComplete hold it
		// back without lowering reset, so a shape that arrives during a pause or an outside step
		// is handled as soon as both clear.
		if (reset && !startMissions.isPauseEnable && !isCinemaMissionComplete) {
			// A Decision hides the bubbles, builds option buttons and starts panOut. No job is
			// queued, so the story waits until send is called.
			if (nextShape.GetType () == typeof(Decision)) {
				clearChatObjects ();
				isDecisionReceive = true;
				receiveDecieson (nextShape);
				Debug.Log ("Decision====");

			} else if (nextShape.GetType () == typeof(GameOver)) {
				// GameOver and GameWin show their end panels and queue nothing, which ends the
				// story run.
				GameOver ();
				Debug.Log ("GameOver====" + nextShape.GetText ());
			} else if (nextShape.GetType () == typeof(GameWin)) {
					Debug.Log ("GameWin====" + nextShape.GetText ());
					GameWin ();

			} else if (nextShape.GetType () == typeof(Dialogue)) {
				clearChatObjects ();
				// The mapping may hold several comma-separated entries. For example,
				// "s4:Mellerex_Happy,s6:Chiku_Sad" yields two entries that set both mellerexEx and
				// chikuEx.
				string[] spotmappings = ((Dialogue)nextShape).getSpotMappingId().Split(',');
				string mellerexEx=null, chikuEx=null, policeEx=null, chakkaEx=null;
				string secondSpot=null, fourthSpot=null, m1Spot=null, m2Spot=null, reactionSpot=null;
				string spot;
				string[] spotmap=null;
				string s20=null;
				// Each mapping entry has the form "spot:expression", for example "s4:Mellerex_Happy"
				// puts that expression on Mellerex. An entry with no colon makes spotmap[1] throw,
				// so every entry must carry one.
				for (int i = 0; i < spotmappings.Length; i++) {
					// With a single mapping entry Mellerex defaults to the normal glance; the switch
					// below still overrides it when that one entry is "s4".
					if (spotmappings.Length == 1) {
						mellerexEx = "Mellerex_NormalGlance";
					}
					spot = spotmappings [i];
					spotmap = spot.Split (':');
					switch (spotmap [0]) {
					case "s4":
						mellerexEx = spotmap [1];
						break;
					case "s6":
						chikuEx = spotmap [1];
						break;
					case "s20":
						m2Spot = spotmap [1];
						break;
					case "s19":
						m1Spot = spotmap [1];
						break;
					}
				}
					
				// A null spot id, or one other than the four listed, shows no bubble, but the
				// expressions below still change.
				string spotid = (((Dialogue)nextShape).getSpotId ());
				if (spotid != null) {
					if (spotid.Equals ("s4_msg")) {
						recieveMellerex (((Dialogue)nextShape).GetText (), mellerexEx, spotid,  ((Dialogue)nextShape).getTypeOfDialog(),  ((Dialogue)nextShape).getVoiceOver());
					} else if (spotid.Equals ("s6_msg")) {
						recieveChiku (nextShape.GetText (), chikuEx, spotid,  ((Dialogue)nextShape).getTypeOfDialog(),  ((Dialogue)nextShape).getVoiceOver());
					} else if (spotid.Equals ("s20_msg")) {
						recievePublic1 (nextShape.GetText (), chikuEx, spotid,  ((Dialogue)nextShape).getTypeOfDialog(),  ((Dialogue)nextShape).getVoiceOver());
					} else if (spotid.Equals ("s19_msg")) {
						recievePublic2 (nextShape.GetText (), chikuEx, spotid,  ((Dialogue)nextShape).getTypeOfDialog(),  ((Dialogue)nextShape).getVoiceOver());
					}	
				}
				// A null expression leaves that character's current face as it was.
				changeExpressions (mellerexEx, chikuEx);
			}
			else if (nextShape.GetType () == typeof(Timer)) {
			} else if (nextShape.GetType () == typeof(PrizeDeductor)) {
				Debug.Log ("PrizeDeductor====" + nextShape.GetText ());
				// The prize is parsed as an integer, so a non-numeric value throws in
				// receivePrizeDeductor.
				receivePrizeDeductor (((PrizeDeductor)nextShape).getPrize());
			} else if (nextShape.GetType () == typeof(CharacterTransition)) {
				Debug.Log ("CharacterTransition====" + nextShape.GetText ());
				receiveCharacterTransition (((CharacterTransition)nextShape).getCharId(),((CharacterTransition)nextShape).getSrcSpot(),  ((CharacterTransition)nextShape).getDestSpot());
			} else if (nextShape.GetType () == typeof(PropsChanger)) {
				Debug.Log ("PropsChanger====" + nextShape.GetText ());
			}else if (nextShape.GetType () == typeof(SoundEffect)) {
				recieveSoundSfx (((SoundEffect)nextShape).getFileName(),((SoundEffect)nextShape).getAction(), ((SoundEffect)nextShape).isInLoop());
				Debug.Log ("SoundEffect====" + nextShape.GetText ());
			} else if (nextShape.GetType () == typeof(RectSceneChanger)) {
				Debug.Log ("rectscenechagaer====" + nextShape.GetText ());
				// The text "Bank" opens the in-app panel here; any other text goes to
				// FaderHandler.
				receiveScenChanger (nextShape.GetText ());
			} else if (nextShape.GetType () ==typeof(RectGift) ) {
				Debug.Log ("RectGift====");
				receivegift(nextShape);
			}else if(nextShape.GetType () ==typeof(ClearSpot)){
				Debug.Log ("Characterspot====" );
				// Only "spot1" has an effect; see recieveclearSpot.
				recieveclearSpot (((ClearSpot)nextShape).getSpotMapping());
			}else if(nextShape.GetType () ==typeof(BgSelector)){
				Debug.Log ("BgSelector====");
				receiveBgSelector ( ((BgSelector)nextShape).getBgName(), ((BgSelector)nextShape).getSpotMapping(), ((BgSelector)nextShape).isReset());
			}else if(nextShape.GetType () ==typeof(RectConditionalChooser)){
				Debug.Log ("RectConditionalChooser====");
				receiveConditional();
			}
			// Lowered here so the same shape is not dispatched again on the next frame.
			reset = false;
		}


		// panOut and panIn run every frame while their flags are raised, and each lowers its own
		// flag on reaching its limit.
		if (isDecisionReceive) {
			panOut ();
		}

		if (isDecisionSelected) {
			panIn ();
		}
		if (isReceiveCharacterTransitionHotGirl) {
			// The step is a fixed 6 units per frame: journeyLength is the remaining distance, and
			// 6 / journeyLength is the fraction of it to cover. For example, 120 units away gives
			// 0.05, leaving 114. Under 6 units the fraction passes 1 and Lerp clamps it, so the
			// sprite lands. The next frame sees a distance under 0.2 and swaps to hotGirlObj.
			journeyLength = Vector3.Distance (hotGirlStandObj.transform.localPosition, destTranssform2_HotGirl.localPosition);
			float distCovered = 6;
			float fracJourney = distCovered / journeyLength;
			hotGirlStandObj.transform.localPosition = Vector3.Lerp (hotGirlStandObj.transform.localPosition,  destTranssform2_HotGirl.localPosition, fracJourney);
			if (journeyLength < 0.2f) {
				hotGirlStandObj.transform.localPosition = destTranssform2_HotGirl.localPosition;
				isReceiveCharacterTransitionHotGirl = false;
				hotGirlStandObj.SetActive (false);
				hotGirlObj.SetActive (true);
			}
		}
		if (isReceiveCharacterTransitionMellerex) {
			journeyLength = Vector3.Distance (activeMellerex.transform.localPosition,  endPoint);
			float distCovered = 10;
			// Same movement rule as the hot girl with a step of 10, for example 10 / 100 moves a
			// tenth of the way. activeMellerex must have been set by receiveCharacterTransition
			// before this flag goes true, or this line throws.
			float fracJourney = distCovered / journeyLength;
			activeMellerex.transform.localPosition = Vector3.Lerp (activeMellerex.transform.localPosition, endPoint, fracJourney);
			if (journeyLength < 0.2f) {
				activeMellerex.transform.localPosition = endPoint;
				isReceiveCharacterTransitionMellerex = false;
				// If the popcorn sprite made the trip, the plain Mellerex sprite is put back at its
				// starting point and the popcorn sprite is hidden.
				if (mellerexPopcornObj.activeSelf) {
					mellerex.SetActive (true);
					mellerex.transform.localPosition = startPoint;
					mellerexPopcornObj.SetActive (false);

				}

			}
		}
	}
	/// <summary>
	/// Slides Bg up while decision options are shown. Lerp clamps its third argument to 1, so each
	/// call adds 10 to both offsets, moving the rect 10 units without resizing it. It stops once
	/// anchoredPosition.y exceeds 300.
	/// </summary>
	public void panOut(){
		Debug.Log (Bg.anchoredPosition.y);
		if (Bg.anchoredPosition.y > 300f) {
			isDecisionReceive = false;
			return;
		}
		Bg.offsetMin = Vector2.Lerp (Bg.offsetMin, Bg.offsetMin+new Vector2 (0f, +10), 10);
		Bg.offsetMax = Vector2.Lerp (Bg.offsetMax, Bg.offsetMax+new Vector2 (0f, +10), 10);
	}
	/// <summary>
	/// Reverse of panOut after a choice: it shifts Bg down 10 units per frame until
	/// anchoredPosition.y drops below 10.
	/// </summary>
	public void panIn(){
		Debug.Log (Bg.anchoredPosition.y);
		if (Bg.anchoredPosition.y < 10f) {
			isDecisionSelected = false;
			return;
		}
		Bg.offsetMin = Vector2.Lerp (Bg.offsetMin, Bg.offsetMin+new Vector2 (0f, -10), 10);
		Bg.offsetMax = Vector2.Lerp (Bg.offsetMax, Bg.offsetMax+new Vector2 (0f, -10), 10);
	}

	/// <summary>
	/// Hides every bubble of all four speakers. It indexes the dictionaries built on enable, so it
	/// throws if called before either enable method has run.
	/// </summary>
	public void clearChatObjects(){
		for (int i = 0; i < mellerexBubbles.Length ; i++) {
			mellerexBubblesDictonary[i].SetActive (false);
		}
		for (int i = 0; i < chikuBubbles.Length; i++) {
			chikuBubblesDictonary [i].SetActive (false);
		}
		for (int i = 0; i < public1Bubbles.Length; i++) {
			public1BubblesDictonary [i].SetActive (false);
		}
		for (int i = 0; i < public2Bubbles.Length; i++) {
			public2BubblesDictonary [i].SetActive (false);
		}
	}
	/// <summary>
	/// Called with the chosen option's index before send. The index must match the option's
	/// position in the Decision's node list.
	/// </summary>
	public void setSelectedOption(int option) {
		selectedIndex = option;
	}

	public void setSelectedText (string text){
		selectedText = text;
	}
	/// <summary>
	/// Order matters: setnextShpeFromDecieson still needs nextShape to be the Decision, so it runs
	/// before the panel is hidden and the buttons destroyed. isDecisionSelected starts panIn on the
	/// next Update.
	/// </summary>
	public void send() {
		isDecisionSelected = true;
		setnextShpeFromDecieson ();
		optionRect.SetActive(false);
		removePrevDecisions ();

	}
	/// <summary>
	/// Follows the chosen node's out connector to the next top-level shape by id and queues a job
	/// for it. If findShape returns null, the story handler keeps its current shape, and that shape
	/// is what the job reads.
	/// </summary>
	public void setnextShpeFromDecieson(){
		
		Decision decision = (Decision)nextShape;
		ArrayList nodes = decision.GetDecisionNodes();
		// Throws when selectedIndex is still -1 or is past the node count.
		DecisionNode decisionNode = (DecisionNode)nodes [selectedIndex];
		int id = decisionNode.GetOutConnector().GetConnectedInConnectorID();
		prevshape = nextShape;
		nextShape = findShape(id);
		if(nextShape!=null){
			if(nextShape.GetType () == typeof(RectSceneShape)){
				// A scene of exactly one element is queued with the time stored on the decision
				// node's connector. Every other target is queued below.
				if(((RectSceneShape)nextShape).size ()==1){
					shape.setCurrentShape(nextShape);
					shape.setParentShape (null);
					// This branch always holds, because prevshape was set to the Decision just
					// above, so a single-element scene returns here.
					if(prevshape.GetType () == typeof(Decision)){
						job.ReadNextShape read = new job.ReadNextShape (readNextShapeFromJob);
						job j = new job (shape, decisionNode.GetOutConnector().GetTime (), read, true, lenght,clipsDictionary);
						StartGame.instance.jobsList.Add(j);
						return;
					}
				}else{
					shape.setCurrentShape(nextShape);
					shape.setParentShape (null);
				}
			}else{
				shape.setCurrentShape(nextShape);
				shape.setParentShape (null);
			}
		}
		// Unlike scenechangerLoading, this path does not reset lenght, so a non-Dialogue target
		// inherits the previous voice-over length.
		if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
			lenght = clipsDictionary [((Dialogue)shape.getCurrentShape ()).getVoiceOver()];
		}
		job.ReadNextShape read1 = new job.ReadNextShape (readNextShapeFromJob);
		// This job is created with a delay of 0.
		job j1 = new job (shape, 0, read1, true, lenght,clipsDictionary);
		StartGame.instance.jobsList.Add(j1);

	}
	/// <summary>
	/// Invoke finds the method by its name string, so renaming scenechangerLoading breaks this 3
	/// second delay without a compile error.
	/// </summary>
	public void setnextShpeFromSceneChanger(){
		Invoke ("scenechangerLoading", 3f);
	}
	/// <summary>
	/// Leaves a RectSceneChanger along its out connector and queues a job for the shape found, or
	/// evaluates a RectConditionalChooser in place. Other shape types do nothing. clickedInappBack
	/// also calls this after the bank panel closes.
	/// </summary>
	public void scenechangerLoading(){
		Debug.Log ("scenechangerLoading : "+ nextShape.GetType());
		if(nextShape.GetType() == typeof(RectSceneChanger)){
			Debug.Log ("in side scenechangerLoading");
			RectSceneChanger changer = (RectSceneChanger)nextShape;
			int id = changer.getOutConnector().GetConnectedInConnectorID();
			nextShape = findShape(id);
			if(nextShape!=null){
				shape.setCurrentShape(nextShape);
				shape.setParentShape (null);
			}
			lenght = 0f;
			if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
				lenght = clipsDictionary [((Dialogue)shape.getCurrentShape ()).getVoiceOver()];
			}
			job.ReadNextShape read = new job.ReadNextShape (readNextShapeFromJob);
			job j = new job (shape, shape.getCurrentShape ().GetTime (), read, true, lenght,clipsDictionary);
			StartGame.instance.jobsList.Add (j);
		}
			else if(nextShape.GetType() == typeof(RectConditionalChooser)){
				Debug.Log ("in side RectConditionalChooser");
				this.receiveConditional();
		}
	}

	/// <summary>
	/// Called from send after the choice has been read, so the buttons vanish at the end of that
	/// frame.
	/// </summary>
	public void removePrevDecisions(){
		for (int i = 0; i < optionContainer.transform.childCount; i++) {
			Destroy (optionContainer.transform.GetChild (i).gameObject);
		}
	}
	/// <summary>
	/// Searches the current substory's top-level scenes one by one for the id and returns the first
	/// match, or null if none matches. Shapes nested inside a scene are not searched.
	/// </summary>
	public APShapeElement findShape(int id) {
		SubStory subStory = shape.getSubstories ();
		ArrayList scenes = subStory.GetScenes ();
		for (int i = 0; i < scenes.Count; i++) {
			APShapeElement element = (APShapeElement)scenes [i];
			if (element.GetId () == id) {
				return element;
			}
		}
		return null;
	}
	/// <summary>
	/// Subtracts the parsed amount from the shared currency with no lower bound and writes it to
	/// "rmsAmount" without calling Save. For example, 500 total with prize "120" leaves 380, and
	/// prize "800" would leave -300.
	/// </summary>
	public void receivePrizeDeductor(string prize){
		Debug.Log("StartGame.totalCurrency ==="+ StartGame.totalCurrency);
		int receivePrize = int.Parse (prize);
		StartGame.totalCurrency -= receivePrize;
		PlayerPrefs.SetInt ("rmsAmount",StartGame.totalCurrency);
		Debug.Log("StartGame.totalCurrency ==="+ receivePrize);
		Debug.Log("StartGame.totalCurrency ==="+ StartGame.totalCurrency);
	}

	/// <summary>
	/// Records a failure in "m3failcount", shows an interstitial through HeyzapController and sends
	/// the "Level 3-3 loss" event through flurryAdapter. It then opens the game-over panel.
	/// </summary>
	public void GameOver(){
		PlayerPrefs.SetInt ("m3failcount", 1);
		PlayerPrefs.Save ();
		HeyzapController.instance.ShowIntertialAds ();
		flurryAdapter.Instance.eventFlurry ("Level 3-3 loss");
		clearChatObjects ();
		gameOverobj.SetActive (true);
	}

	/// <summary>
	/// Shows an interstitial, sends the "Level 3-3 win" event and opens the win panel. Unlike
	/// GameOver, it leaves the bubbles visible and saves no flag.
	/// </summary>
	public void GameWin(){
		HeyzapController.instance.ShowIntertialAds ();
		flurryAdapter.Instance.eventFlurry ("Level 3-3 win");
		gameWinobj.SetActive (true);
	}

	/// <summary>
	/// Treats the background name as a command. "Ads" raises isCinemaMissionComplete, then at once
	/// calls CallThisAfterVideoAdComplete, which lowers it and queues. "lights" or "Intermission"
	/// turns the lights off and queues. "movie" hides the mini game, unlocks an achievement if the
	/// mini game has not been failed since enable, and queues. "minigame2" shows the mini game and
	/// holds the story until ReturnFromMiniGame or receiveMiniGameConditional. Any other name
	/// queues nothing.
	/// </summary>
	public void receiveBgSelector( string bgname,string spot, bool isreset){
		clearChatObjects ();
		if (bgname.Equals ("Ads")) {
			isCinemaMissionComplete = true;
			Debug.Log ("Show Video Ads");
			CallThisAfterVideoAdComplete ();
		} else if (bgname.Equals ("lights") || bgname.Equals ("Intermission")) {
			lightsObj.SetActive (false);
			job.ReadNextShape read = new job.ReadNextShape (readNextShapeFromJob);
			job j = new job (shape, shape.getCurrentShape ().GetTime (), read, true, lenght, clipsDictionary);
			StartGame.instance.jobsList.Add (j);
		} else if (bgname.Equals ("movie")) {
			isCinemaMissionComplete = false;
			tadoMiniGame.SetActive (false);
			if (PlayerPrefs.GetInt ("tadofirstattempt", 0).Equals (0)) {
				PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.fill_tado_meter);
			}
			job.ReadNextShape read = new job.ReadNextShape (readNextShapeFromJob);
			job j = new job (shape, shape.getCurrentShape ().GetTime (), read, true, lenght, clipsDictionary);
			StartGame.instance.jobsList.Add (j);		} else if (bgname.Equals ("minigame2")) {
			isCinemaMissionComplete = true;
			tadoMiniGame.SetActive (true);
		}
	}

	/// <summary>
	/// Lowers the hold flag and queues the current shape's successor with the stored voice-over
	/// length.
	/// </summary>
	public void CallThisAfterVideoAdComplete(){
		isCinemaMissionComplete = false;
		job.ReadNextShape read = new job.ReadNextShape (readNextShapeFromJob);
		job j = new job (shape, shape.getCurrentShape ().GetTime (), read, true, lenght,clipsDictionary);
		StartGame.instance.jobsList.Add (j);
	}

	/// <summary>
	/// Called when the mini game ends. Success saves "m3movie" as 1, and failure saves
	/// "tadofirstattempt" as 1, which later withholds the "movie" achievement. The result stays in
	/// miniGameResult for the next "success" conditional, the background track restarts and the
	/// story resumes.
	/// </summary>
	public void ReturnFromMiniGame(bool result){
		miniGameResult = result;
		Debug.Log ("returned from minigame");
		if(miniGameResult){
			PlayerPrefs.SetInt ("m3movie",1);
			PlayerPrefs.Save ();
		}
		isCinemaMissionComplete = false;
		// if tado is not happy
		if (!miniGameResult) {
			PlayerPrefs.SetInt ("tadofirstattempt",1);
			PlayerPrefs.Save ();
		}

		audioBg.clip = Resources.Load<AudioClip> ("sounds/BGSounds/movieBG");
		audioBg.Play ();
		audioBg.loop = true;

		job.ReadNextShape read = new job.ReadNextShape (readNextShapeFromJob);
		job j = new job (shape, shape.getCurrentShape ().GetTime (), read, true, lenght,clipsDictionary);
		StartGame.instance.jobsList.Add (j);
	}

	void HandleReadNextShape(shapeHandler chat) {

	}

	/// <summary>
	/// Picks the conditional's branch and queues it with no delay. With prize text "success", it
	/// branches on miniGameResult: false takes out connector 0 and true takes connector 1.
	/// Otherwise the text is a price that is shown on the purchase panel and compared with the
	/// player's currency.
	/// </summary>
	public void receiveConditional(){
		string str = ((RectConditionalChooser)nextShape).getPrize ();
		if (str.Equals ("success")) {
			OutConnector[] outConnectors = ((RectConditionalChooser)nextShape).getAllOutConnections ();
			if (!miniGameResult) {
				// An id of -1 marks an unconnected connector. In that case, as when findShape
				// finds nothing, the current shape is left for the job to read.
				if (outConnectors [0].GetConnectedInConnectorID () != -1) {
					APShapeElement elem = findShape (outConnectors [0].GetConnectedInConnectorID ());
					if (elem != null) {
						shape.setCurrentShape (elem);
						shape.setParentShape (null);
					}
				}
			} else {
				if (outConnectors [1].GetConnectedInConnectorID () != -1) {
					APShapeElement elem = findShape (outConnectors [1].GetConnectedInConnectorID ());
					if (elem != null) {
						shape.setCurrentShape (elem);
						shape.setParentShape (null);
					}
				}
				}
		} else {
			// Any text other than "success" must parse as an integer, or this throws.
			conditionlValue = int.Parse (str);
			Debug.Log ("conditionlValue ==" +conditionlValue);
			// Writes the price into child 1 of child 1 of the purchase object, so that hierarchy
			// must exist.
			StartGame.instance.objInappPurchase.transform.GetChild (1).GetChild (1).GetComponent<Text> ().text = conditionlValue + "";

			int prize = int.Parse (str);
			OutConnector[] outConnectors = ((RectConditionalChooser)nextShape).getAllOutConnections ();
			// For example, 300 coins against a price of "500" takes connector 0, and 500 coins or
			// more takes connector 1.
			if (StartGame.totalCurrency < prize) {
				if (outConnectors [0].GetConnectedInConnectorID () != -1) {
					APShapeElement elem = findShape (outConnectors [0].GetConnectedInConnectorID ());
					if (elem != null) {
						shape.setCurrentShape (elem);
						shape.setParentShape (null);
					}
				}
			} else {
				if (outConnectors [1].GetConnectedInConnectorID () != -1) {
					APShapeElement elem = findShape (outConnectors [1].GetConnectedInConnectorID ());
					if (elem != null) {
						shape.setCurrentShape (elem);
						shape.setParentShape (null);
					}
				}
			}
		}
		job.ReadNextShape read = new job.ReadNextShape (readNextShapeFromJob);
		job j = new job (shape, 0, read, true, 0,clipsDictionary);
		StartGame.instance.jobsList.Add (j);

		Debug.Log ("reset : " + reset + " || startmission.isenabled : " + startMissions.isPauseEnable + " || isCinemaMissionComplete : " + isCinemaMissionComplete);

	}

	/// <summary>
	/// Stores the mini game result for a later "success" conditional and resumes the story with no
	/// delay.
	/// </summary>
	public void receiveMiniGameConditional(bool result){
		miniGameResult = result;
		isCinemaMissionComplete = false;
		job.ReadNextShape read = new job.ReadNextShape (readNextShapeFromJob);
		job j = new job (shape, 0, read, true, 0,clipsDictionary);
		StartGame.instance.jobsList.Add (j);

		Debug.Log ("minigame 2 result : " + result);

	}
	/// <summary>
	/// Chooses which Mellerex sprite walks and where it goes, or starts the hot girl's walk. For
	/// Mellerex, the dest_2 to dest_1 walk also saves "dontbuypopcorn" as 1 and unlocks an
	/// achievement.
	/// </summary>
	public void receiveCharacterTransition(string name, string srcvalue, string destvalue){
		clearChatObjects ();
		if (name.Equals ("Mellerex")) {
			// dest_1 to dest_2 walks the plain sprite, and dest_2 to dest_1 walks the popcorn
			// sprite. Any other pair leaves activeMellerex as it was.
			if (srcvalue.Equals ("dest_1") && destvalue.Equals ("dest_2")) {
				activeMellerex = mellerex;
				mellerex.SetActive (true);
				mellerexPopcornObj.SetActive (false);
			}
			if (srcvalue.Equals ("dest_2") && destvalue.Equals ("dest_1")) {
				activeMellerex = mellerexPopcornObj;
				mellerexPopcornObj.SetActive (true);
				mellerex.SetActive (false);
				PlayerPrefs.SetInt ("dontbuypopcorn",1);
				PlayerPrefs.Save ();
				PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.i_love_popcorn);
			}
		}
		// The end point is set for dest_1 and dest_2 only. "dest3_Mellerex" or any other value
		// keeps the previous end point. The hot girl ignores these and always heads for
		// destTranssform2_HotGirl.
		if (destvalue != null) {
			if (destvalue.Equals ("dest_1")) {
				endPoint = destTranssform1_Mellerex.localPosition;
			}
			if (destvalue.Equals ("dest_2")) {
				endPoint = destTranssform2_Mellerex.localPosition;
			}
			if (destvalue.Equals ("dest3_Mellerex")) {
				
			}
		}
		if (name.Equals ("HotGirl")) {
			isReceiveCharacterTransitionHotGirl = true;
		}
		if (name.Equals ("Mellerex")) {
			isReceiveCharacterTransitionMellerex = true;
		}
	}
	/// <summary>
	/// Only "spot1" does anything: it pushes Mellerex left past x = -540 and then removes the
	/// object.
	/// </summary>
	public void recieveclearSpot(string spotID){
		if (spotID.Equals ("spot1")) {
			Vector3 pos = mellerex.transform.localPosition;
			// This loop finishes within a single call, so no sliding is seen, and the object is
			// then destroyed. After that, later uses of mellerex throw.
			while (pos.x > -540) {
				pos.x -= 0.1f;
				mellerex.transform.localPosition = pos;
			}
			if (pos.x < -540) {
				mellerex.SetActive (false);
				DestroyImmediate (mellerex);
			}
		}
		Debug.Log ("width ==="+Screen.width);
	}
	public void recieveSoundSfx(string filename, int action, bool isInloop){
	}
	/// <summary>
	/// Shows the gift panel and adds one row per text, holding the prize text and an icon loaded
	/// from Resources under "Images/". prizes and icons must be at least as long as texts. No job
	/// is queued here.
	/// </summary>
	public void receivegift(APShapeElement nextshape){
		giftObj.SetActive (true);
		RectGift gift = (RectGift)nextshape;
		string[] icons =gift.getIcons ();
		string[] prizes =gift.getPrizes ();
		string[] texts =gift.getTexts ();
		for (int i = 0; i < texts.Length; i++) {
			GameObject gifts = Instantiate (giftBoxheader);
			gifts.SetActive (true);
			gifts.transform.GetChild (1).GetComponent<Text> ().text = texts [i];
			gifts.transform.GetChild (2).GetComponent<Text> ().text = prizes [i];
			Sprite sprite = Resources.Load<Sprite>("Images/"+icons[i]);
			gifts.transform.GetChild (0).GetComponent<Image> ().sprite = sprite;
			// Assigning parent this way keeps the world transform, so the local scale is reset to
			// one after reparenting.
			gifts.transform.parent = giftBox.transform;
			gifts.transform.localScale = Vector3.one;
		}
	}
	/// <summary>
	/// The "Bank" text opens the in-app panel and raises isCinemaMissionComplete. clickedInappBack
	/// lowers the flag and continues through scenechangerLoading.
	/// </summary>
	public void receiveScenChanger(string text){
		clearChatObjects();
		if (text.Equals ("Bank")) {
			inappObj.SetActive (true);
			isCinemaMissionComplete = true;
		} else {
			FaderHandler.instance.receiveScenChanger (text);
		}
	}




	/// <summary>
	/// Creates one button from OptionObj[0] per node, in node order. Each button gets its text and
	/// its index, which is the position setnextShpeFromDecieson later looks up.
	/// </summary>
	public void receiveDecieson(APShapeElement nexshape){
		Decision decision = (Decision)nexshape;
		ArrayList nodes = decision.GetDecisionNodes();
		decisionObjects = new GameObject[nodes.Count * 2];
		optionRect.SetActive (true);
		int i =0;
		foreach (DecisionNode node in nodes) {
			string text =  node.GetText ();
			GameObject option = Instantiate (OptionObj[0]);
			option.SetActive (true);
			option.transform.parent = optionContainer.transform;
			option.transform.localScale = Vector3.one;
			option.transform.GetChild (0).GetComponent<Text> ().text =text;
			option.transform.GetComponent<options> ().setText (text);
			option.transform.GetComponent<options> ().setIndex (i++);
		}

	}

	void screenPaning(){
	}

	/// <summary>
	/// Waits 0.02 seconds so the layout has a size, then places optionRect at its own height.
	/// </summary>
	IEnumerator SetOption(){
		yield return new WaitForSeconds (0.02f);
		float height = optionRect.GetComponent<RectTransform> ().rect.height;
		optionRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,height);
	}
	/// <summary>
	/// Plays the line's voice-over and shows the text in the bubble picked by type. The voice-over
	/// name loses its last four characters before it is loaded from Resources under
	/// "sounds/m3movie/"; for example, "line1.mp3" becomes "line1". A name shorter than four
	/// characters throws, and audio plays only when a clip loads.
	/// </summary>
	public void recieveMellerex(string str,string spotmapping,string spotid, int type , string voiceover){
		if (voiceover != null) {
			voiceover = voiceover.Substring (0,voiceover.Length-4);
		}
		audio.clip = Resources.Load<AudioClip> ("sounds/m3movie/"+voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}
		mellerexBubblesDictonary [type].SetActive (true);
		mellerexBubblesDictonary [type].transform.GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text =str;
	}
	/// <summary>
	/// Same as recieveMellerex, for Chiku's bubbles.
	/// </summary>
	public void recieveChiku(string str,string spotmapping,string spotid, int type , string voiceover){
		if (voiceover != null) {
			voiceover = voiceover.Substring (0,voiceover.Length-4);
		}
		audio.clip = Resources.Load<AudioClip> ("sounds/m3movie/"+voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}
		chikuBubblesDictonary [type].SetActive (true);
		chikuBubblesDictonary [type].transform.GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text =str;
	}
	/// <summary>
	/// Same as recieveMellerex, for the public1 bubbles.
	/// </summary>
	public void recievePublic1(string str,string spotmapping,string spotid, int type , string voiceover){
		if (voiceover != null) {
			voiceover = voiceover.Substring (0,voiceover.Length-4);
		}
		audio.clip = Resources.Load<AudioClip> ("sounds/m3movie/"+voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}
		public1BubblesDictonary [type].SetActive (true);
		public1BubblesDictonary [type].transform.GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text =str;
	}
	/// <summary>
	/// Same as recieveMellerex, for the public2 bubbles, except that the text sits under child 0
	/// rather than child 1 at the middle level.
	/// </summary>
	public void recievePublic2(string str,string spotmapping,string spotid, int type , string voiceover){
		if (voiceover != null) {
			voiceover = voiceover.Substring (0,voiceover.Length-4);
		}
		audio.clip = Resources.Load<AudioClip> ("sounds/m3movie/"+voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}
		public2BubblesDictonary [type].SetActive (true);
		public2BubblesDictonary [type].transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text =str;
	}
	/// <summary>
	/// Switches each named character to one expression by hiding all of that character's expression
	/// objects, then showing the one whose lower-cased name matches. Null or empty leaves that
	/// character unchanged. A name with no matching object throws after all of them have been
	/// hidden.
	/// </summary>
	public void changeExpressions(string mellerexEx = "", string chikuEx = "",  string policeEx = "",  string chakkaEx = ""){
		if (!string.IsNullOrEmpty (mellerexEx)) {
			mellerexEx = mellerexEx.ToLower ();
			for (int i = 0; i < mellerexExpressions.Length; i++) {
				mellerexExpressions [i].SetActive (false);
			}
			mellerexExp [mellerexEx].SetActive (true);
		}
		if (!string.IsNullOrEmpty (chikuEx)) {
			chikuEx = chikuEx.ToLower ();
			for (int i = 0; i < chikuExpressions.Length; i++) {
				chikuExpressions [i].SetActive (false);
			}
			chikuExp [chikuEx].SetActive (true);
		}
	}
		
	void SetScrollRect(){
	}
	/// <summary>
	/// Callback handed to every job. It records the shape and its parent and raises reset, so the
	/// next Update dispatches the shape.
	/// </summary>
	public void readNextShapeFromJob(shapeHandler chat) {
		nextShape = chat.getCurrentShape ();
		parentShape = chat.getParentShape ();
		reset = true;
	}

	/// <summary>
	/// Loads the scene "mingameScene" by name.
	/// </summary>
	public void clickOnReplayGameOver(){
		SceneManager.LoadScene ("mingameScene");
	}

	/// <summary>
	/// Toggles the pause panel. Opening it pauses both audio sources and raises the shared pause
	/// flag, which stops Update's dispatch; closing it reverses both.
	/// </summary>
	public void pauseGame(){
		// Pausing is blocked before the first shape, during scene changes, background commands and
		// end screens, because those steps are not driven by the paused flag.
		if (nextShape != null && nextShape.GetType () != typeof(RectSceneChanger) && nextShape.GetType () != typeof(BgSelector) && nextShape.GetType () != typeof(GameOver) && nextShape.GetType () != typeof(GameWin)) {
			if (pauseGameobj.activeSelf) {
				startMissions.instance.isPauseClicked = false;
				startMissions.isPauseEnable = false;
				audio.UnPause ();
				audioBg.Play ();
				pauseGameobj.SetActive (false);
			} else {
				startMissions.instance.isPauseClicked = true;
				audio.Pause ();
				audioBg.Pause ();
				pauseGameobj.SetActive (true);
				startMissions.isPauseEnable = true;
			}
		}
	}

	/// <summary>
	/// Closes the bank panel and resumes the story through scenechangerLoading, so nextShape must
	/// still be the RectSceneChanger at this point.
	/// </summary>
	public void clickedInappBack(){
		inappObj.SetActive (false);
		isCinemaMissionComplete = false;
		this.scenechangerLoading ();
	}

	/// <summary>
	/// Toggles the settings panel. It is refused while the pause panel is open and during scene
	/// changes and background commands. Opening it raises the same shared pause flag that holds
	/// Update's dispatch.
	/// </summary>
	public void ClickSettingIcon() {
		if (!startMissions.instance.isPauseClicked && nextShape != null && nextShape.GetType () != typeof(RectSceneChanger) && nextShape.GetType () != typeof(BgSelector)) {
			if (settingGameobj.activeSelf) {
				startMissions.instance.isSettingClicked = false;
				startMissions.isPauseEnable = false;
				settingGameobj.SetActive (false);
			} else {
				settingGameobj.SetActive (true);
				startMissions.instance.isSettingClicked = true;
				startMissions.isPauseEnable = true;
			}
		}
	}
}

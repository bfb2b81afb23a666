/*
 * Runs a branching story scene in which three characters speak in bubbles, change expressions and
 * move, driven by a graph of shapes read from a story named m3home. A job is queued on the shared
 * StartGame.instance.jobsList, and each job hands the current shape back through
 * readNextShapeFromJob. That callback stores the shape and raises the reset flag. Update checks
 * reset once per frame, dispatches on the shape's runtime type to a receive method, then clears
 * the flag. Handlers that advance the graph move shapeHandler's current shape (via findShape) and
 * queue a new job, which keeps the loop going. Decisions, gift boxes, in-app purchases and
 * mini-games pause the loop until a button handler queues the next job.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Mission3Handler : MonoBehaviour {

	public Transform srcTranssform;
	public Transform destTranssform;
	/// <summary>
	/// Mellerex's two destination anchors: CharacterTransition shapes choose between them with the
	/// codes d_1 and d_2, and both enable methods start Mellerex at the first one.
	/// </summary>
	public Transform destTranssform1_Mellerex;
	public Transform destTranssform2_Mellerex;
	public GameObject MellerexObject;
	/// <summary>
	/// Per-character transition flags; only the Mellerex flag is read, by Update, to move that
	/// character toward positionMellerex each frame.
	/// </summary>
	bool isReceiveCharacterTransitionThakur;
	bool isReceiveCharacterTransitionChauka;
	bool isReceiveCharacterTransitionMellerex;
	/// <summary>
	/// Recomputed every frame in Update as the remaining distance to the target, so the step size
	/// stays fixed while the fraction grows.
	/// </summary>
	float journeyLength;

	public Texture atexture;
	public GameObject minigameObj;
	public GameObject inappObj;
	public GameObject loadingGameobj;
	public GameObject gameOverobj;
	public GameObject gameWinobj;
	public GameObject pauseGameobj;
	public GameObject settingGameobj;
	public GameObject trafficSignal;
	public GameObject cinemaHallObj;
	public GameObject paperTossMiniGameObj;
	public GameObject tadoMiniGameObj;
	public RectTransform Bg;
	public RectTransform tables;
	public RectTransform tableBar;

	float top;
	float bottom;
	public ArrayList jobsCoffee;
	public GameObject[] chaukaBubbles;
	/// <summary>
	/// Bubble lookups keyed by array position, rebuilt on every enable; a dialogue's type number
	/// picks the bubble, so type 1 shows the second element of the array.
	/// </summary>
	Dictionary<int,GameObject> chaukaBubblesDictonary;
	public GameObject[] mellerexBubbles;
	Dictionary<int,GameObject> mellerexBubblesDictonary;
	public GameObject[] thakurBubbles;
	Dictionary<int,GameObject> thakurBubblesDictonary;
	public GameObject[] chaukaExpressions;
	/// <summary>
	/// Expression lookups keyed by the lowercased GameObject name, so changeExpressions matches
	/// names case-insensitively.
	/// </summary>
	Dictionary<string,GameObject> chaukaExp;
	public GameObject[] mellerexExpressions;
	public GameObject[] thakurExpressions;
	Dictionary<string,GameObject> mellerexExp;
	Dictionary<string,GameObject> thakurExp;

	/// <summary>
	/// Static, so the value is shared by every instance and survives re-enabling until the enable
	/// methods reset it.
	/// </summary>
	public static bool isPause = false;
	/// <summary>
	/// Both enable methods reset this to 10, and each paper-toss loss adds 10, so it reads 10, 20,
	/// 30 after zero, one and two losses.
	/// </summary>
	public int paperTossDifficulty = 10;
	/// <summary>
	/// Set by an option button through setSelectedOption; it must be a valid node index before send
	/// runs, since the initial -1 cannot index the decision list.
	/// </summary>
	int selectedIndex = -1;

	/// <summary>
	/// Positions within a dialogue's comma-separated spot mapping list: entry 1 holds Thakur's
	/// expression and entry 2 holds Chauka's.
	/// </summary>
	public int thakurIndex = 1;
	public int chaukaIndex = 2;

	/// <summary>
	/// Jobs live in the shared StartGame list, so disposing and clearing them here stops stale jobs
	/// from calling back into this handler after it is disabled.
	/// </summary>
	void OnDisable()
	{
		for(int i=0;i<StartGame.instance.jobsList.Count;i++)
		{
			job jb = (job) StartGame.instance.jobsList[i];
			jb.DisposeJob();
		}
		StartGame.instance.jobsList.Clear();
		
		if(audioBg!=null && audioBg.clip!=null){
			audioBg.Stop();
		}		
		if(audio!=null && audio.clip!=null){
			audio.Stop();
		}
	}

	void Start () {
		// Unity runs OnEnable before Start, so this records Mellerex after OnEnable has already
		// moved it to the first destination anchor.
		positionMellerexFirst = MellerexObject.transform.localPosition;
	}

	/// <summary>
	/// Resets all flow state, rebuilds the lookup tables and queues the first job of the m3home
	/// story, so every activation restarts the scene from the story's beginning.
	/// </summary>
	void OnEnable() {
		isDecisionSelected = true;
		isDecisionPresent = false;
		isReceiveCharacterTransitionMellerex = false;

		audioBg.clip = (AudioClip)Resources.Load ("sounds/BGSounds/homeBG");
		audioBg.Play ();
		audioBg.loop = true;

		if (StartGame.music == StartGame.musicOn) {
			if (audioBg.clip != null) {
				audioBg.volume = 0.3f;
			}
		}else if(audioBg.clip != null){
			audioBg.volume = 0f;
		}

		// Published statically so other components can reach the active handler.
		Instance = this;

		startMissions.instance.isPauseClicked = false;
		startMissions.instance.isSettingClicked = false;
		startMissions.isPauseEnable = false;
		paperTossDifficulty = 10;

		pauseGameobj.SetActive (false);
		settingGameobj.SetActive (false);

		gameOverobj.SetActive (false);
		gameWinobj.SetActive (false);
		isfader = false;
		isMissionThreeComplete = false;
		fromReadAfterFader = false;
		isPause = false;
		istrue = false;
		reset = false;
		// Both prefs are zeroed on this enable path only; OnEnableCustom leaves them as they are.
		PlayerPrefs.SetInt ("m3home",0);
		PlayerPrefs.Save();
		PlayerPrefs.SetInt ("m3failcount",0);
		PlayerPrefs.Save();

		MellerexObject.transform.localPosition = destTranssform1_Mellerex.transform.localPosition;
		isReceiveCharacterTransitionMellerex = false;

		// Maps each clip's name to its length in seconds; Add throws if two clips share a name.
		clipsDictionary = new Dictionary<string, float> ();
		clipsDictionary.Clear ();
		for (int i = 0; i < clips.Length; i++) {
			clipsDictionary.Add (clips [i].name, clips [i].length);
		}

		chaukaBubblesDictonary = new Dictionary<int,GameObject> ();
		chaukaBubblesDictonary.Clear ();
		for (int i = 0; i < chaukaBubbles.Length; i++) {
			chaukaBubblesDictonary.Add (i, chaukaBubbles[i]);		
		}

		mellerexBubblesDictonary = new Dictionary<int,GameObject> ();
		mellerexBubblesDictonary.Clear ();
		for (int i = 0; i < mellerexBubbles.Length; i++) {
			mellerexBubblesDictonary.Add (i, mellerexBubbles[i]);		
		}

		thakurBubblesDictonary = new Dictionary<int,GameObject> ();
		thakurBubblesDictonary.Clear ();
		for (int i = 0; i < thakurBubbles.Length; i++) {
			thakurBubblesDictonary.Add (i, thakurBubbles[i]);		
		}

		chaukaExp = new Dictionary<string,GameObject> ();
		chaukaExp.Clear ();
		for (int i = 0; i < chaukaExpressions.Length; i++) {
			// Names are lowercased on insert; two expressions whose names differ only by case
			// would make Add throw.
			chaukaExp.Add (chaukaExpressions [i].name.ToLower (), chaukaExpressions [i]);		
		}

		mellerexExp = new Dictionary<string,GameObject> ();
		mellerexExp.Clear ();
		for (int i = 0; i < mellerexExpressions.Length; i++) {
			mellerexExp.Add (mellerexExpressions [i].name.ToLower (), mellerexExpressions [i]);		
		}

		thakurExp = new Dictionary<string,GameObject> ();
		thakurExp.Clear ();
		for (int i = 0; i < thakurExpressions.Length; i++) {
			thakurExp.Add (thakurExpressions [i].name.ToLower (), thakurExpressions [i]);		
		}

		// Starts at the first shape of the m3home story; if that shape is a Dialogue, its
		// voice-over length is passed to the job so the job can time it.
		shape = StoryPicker.getInstance().ReadStory ("m3home", 0, 0, "native");
		lenght = 0;
		if (shape.getCurrentShape().GetType() == typeof(Dialogue) ) {

			lenght = clipsDictionary [((Dialogue)shape.getCurrentShape ()).getVoiceOver ()];

		}
		// Must run after the bubble dictionaries are built, because clearChatObjects indexes them.
		clearChatObjects ();

		changeExpressions ("Mellerex_NormalGlance", "ThakurMall", "ChaukaBoring");
		// The callback is given both in the constructor and through setReadNextShape; the job then
		// drives the first readNextShapeFromJob call.
		job jb = new job(shape, shape.getCurrentShape().GetTime(), new job.ReadNextShape(readNextShapeFromJob), true,lenght, clipsDictionary);
		jb.setReadNextShape(new job.ReadNextShape(readNextShapeFromJob));
		StartGame.instance.jobsList.Add(jb);	
	}

	/// <summary>
	/// Does the same teardown as OnDisable but can be called directly without deactivating the
	/// GameObject.
	/// </summary>
	public void OnDisableCustom()
	{
	    for(int i=0;i<StartGame.instance.jobsList.Count;i++)
		{
			job jb = (job) StartGame.instance.jobsList[i];
			jb.DisposeJob();
		}
		StartGame.instance.jobsList.Clear();
		
		if(audioBg!=null && audioBg.clip!=null){
			audioBg.Stop();
		}		
		if(audio!=null && audio.clip!=null){
			audio.Stop();
		}
	}

	/// <summary>
	/// Mirrors OnEnable, except the volume is fixed at 0.3, playback starts only when music is on,
	/// and the m3home and m3failcount prefs are not touched.
	/// </summary>
	public void OnEnableCustom() {
		
		isDecisionSelected = true;
		isDecisionPresent = false;
		isReceiveCharacterTransitionMellerex = false;
		
		audioBg.clip = (AudioClip)Resources.Load ("sounds/BGSounds/homeBG");
		audioBg.volume = 0.3f;
		audioBg.loop = true;
		if(StartGame.music == StartGame.musicOn && audioBg.clip != null){
	    	audioBg.Play ();
		}
		Instance = this;
		
		startMissions.instance.isPauseClicked = false;
		startMissions.instance.isSettingClicked = false;
		startMissions.isPauseEnable = false;
		isMissionThreeComplete = false;

		paperTossDifficulty = 10;

		pauseGameobj.SetActive (false);
		settingGameobj.SetActive (false);

		gameOverobj.SetActive (false);
		gameWinobj.SetActive (false);
		isfader = false;
		fromReadAfterFader = false;
		isPause = false;
		reset = false;
		istrue = false;
		
		MellerexObject.transform.localPosition = destTranssform1_Mellerex.transform.localPosition;
		isReceiveCharacterTransitionMellerex = false;
		
		clipsDictionary = new Dictionary<string, float> ();
		clipsDictionary.Clear ();
		for (int i = 0; i < clips.Length; i++) {
			clipsDictionary.Add (clips [i].name, clips [i].length);
		}
		
		chaukaBubblesDictonary = new Dictionary<int,GameObject> ();
		chaukaBubblesDictonary.Clear ();
		for (int i = 0; i < chaukaBubbles.Length; i++) {
			chaukaBubblesDictonary.Add (i, chaukaBubbles[i]);		
		}
		
		mellerexBubblesDictonary = new Dictionary<int,GameObject> ();
		mellerexBubblesDictonary.Clear ();
		for (int i = 0; i < mellerexBubbles.Length; i++) {
			mellerexBubblesDictonary.Add (i, mellerexBubbles[i]);		
		}
		
		thakurBubblesDictonary = new Dictionary<int,GameObject> ();
		thakurBubblesDictonary.Clear ();
		for (int i = 0; i < thakurBubbles.Length; i++) {
			thakurBubblesDictonary.Add (i, thakurBubbles[i]);		
		}
		
		chaukaExp = new Dictionary<string,GameObject> ();
		chaukaExp.Clear ();
		for (int i = 0; i < chaukaExpressions.Length; i++) {
			chaukaExp.Add (chaukaExpressions [i].name.ToLower (), chaukaExpressions [i]);		
		}
		
		mellerexExp = new Dictionary<string,GameObject> ();
		mellerexExp.Clear ();
		for (int i = 0; i < mellerexExpressions.Length; i++) {
			mellerexExp.Add (mellerexExpressions [i].name.ToLower (), mellerexExpressions [i]);		
		}
		
		thakurExp = new Dictionary<string,GameObject> ();
		thakurExp.Clear ();
		for (int i = 0; i < thakurExpressions.Length; i++) {
			thakurExp.Add (thakurExpressions [i].name.ToLower (), thakurExpressions [i]);		
		}
		
		shape = StoryPicker.getInstance().ReadStory ("m3home", 0, 0, "native");
		lenght = 0;
		if (shape.getCurrentShape().GetType() == typeof(Dialogue) ) {
			
			lenght = clipsDictionary [((Dialogue)shape.getCurrentShape ()).getVoiceOver ()];
			
		}
		clearChatObjects ();
		
		changeExpressions ("Mellerex_NormalGlance", "ThakurMall", "ChaukaBoring");
		job jb = new job(shape, shape.getCurrentShape().GetTime(), new job.ReadNextShape(readNextShapeFromJob), true,lenght, clipsDictionary);
		jb.setReadNextShape(new job.ReadNextShape(readNextShapeFromJob));
		StartGame.instance.jobsList.Add(jb);	
	}

	#region class Variables============================

	/// <summary>
	/// Set by readAfetrFader and setnextShpeFromSceneChanger; on the next dispatch Update turns it
	/// into isfader and clears it.
	/// </summary>
	public bool fromReadAfterFader;
	public string scene;
	public Color myColor ;
	public Animator anim;
	public GameObject giftObj;
	public GameObject fade;
	public GameObject sceneChanger;
	public GameObject SendObj;
	public GameObject RecieveObj;

	public GameObject mellerex;
	public GameObject Chiku;
	public StoryPicker stropick;
	
	public APShapeElement nextShape;
	public APShapeElement parentShape;
	public GameObject[] OptionObj;
	public GameObject optionRect;
	public GameObject optionContainer;
	public static Mission3Handler Instance;

	public AudioSource audio;
	public AudioSource audioBg;
	public AudioSource audioSfx;

	public AudioClip[] clips;
	/// <summary>
	/// Name-to-seconds table that every job receives, so jobs can look up voice-over lengths
	/// themselves.
	/// </summary>
	private Dictionary<string, float> clipsDictionary;
	#endregion
	
	public shapeHandler shape;
	/// <summary>
	/// Voice-over length in seconds of the current Dialogue shape, or 0 when the shape is not a
	/// Dialogue.
	/// </summary>
	float lenght;
	Vector3 positionChiku,positionWaiter,positionMellerex,positionMellerexFirst,positionWaiterInScene;

	#region class Functions=========================
	
	public void configureChat(string chatId,shapeHandler chat){

	}

	public static bool isEnable = false;
	public bool reset=false;

	/// <summary>
	/// Hides the loading panel and resumes the story from the current shape, using the shape's own
	/// time and the last computed voice-over length.
	/// </summary>
	public void loading()
	{
		loadingGameobj.SetActive (false);
		job jb = new job(shape, shape.getCurrentShape().GetTime(), new job.ReadNextShape(readNextShapeFromJob), true,lenght, clipsDictionary);
		jb.setReadNextShape(new job.ReadNextShape(readNextShapeFromJob));
		StartGame.instance.jobsList.Add(jb);	
	}
	
	/// <summary>
	/// Position of Mellerex's entry in the spot mapping list; it comes from the serialized value
	/// and is 0 if none is set.
	/// </summary>
	public int mellerexIndex;
	/// <summary>
	/// isDecisionReceive drives panOut and isDecisionSelected drives panIn in Update, and each
	/// clears itself when its pan limit is reached; isDecisionPresent marks an open decision.
	/// </summary>
	bool isDecisionReceive = false;
	bool isDecisionSelected = false;
	bool isDecisionPresent = false;
	bool isReceiveWaiter = false;
	/// <summary>
	/// While true, Update dispatches no shapes, so the story is held while a mini-game or
	/// sub-mission is open.
	/// </summary>
	public bool isMissionThreeComplete;
	string mappingStringMellerex;
	string mappingStringThakur;
	string mappingStringChauka;
	string[] anshularray;
	string mellerexMappingText;
	string[] thakurarray;
	string thakurMappingText;
	string[] chaukaarray;
	string chaukaMappingText;
	/// <summary>
	/// Static price read from the last RectConditionalChooser and shown on the in-app purchase
	/// panel.
	/// </summary>
	public static int conditionlValue;
	string selectedText;
	APShapeElement prevshape;
	public bool isfader;
	public bool istrue = false;
	GameObject[] decisionObjects;

		/// <summary>
		/// Dispatches at most one shape per frame, then advances the Mellerex movement and the two
		/// pans, which run every frame whatever the story is doing.
		/// </summary>
		void Update() {

		// A shape is dispatched only when a job has delivered one, the game is not paused and no
		// mini-game holds the story.
		if(reset==true && startMissions.isPauseEnable ==false && isMissionThreeComplete == false){
			if (fromReadAfterFader == true) {
				isfader = true;
				fromReadAfterFader = false;
			} 
				if (nextShape.GetType () == typeof(Decision)) {
					clearChatObjects ();
					isDecisionReceive = true;
					isDecisionPresent = true;
					receiveDecieson (nextShape);
					Debug.Log ("Decision====");
				} else if (nextShape.GetType () == typeof(GameOver)) {
					this.GameOver ();
					Debug.Log ("GameOver====" + nextShape.GetText ());
				} else if (nextShape.GetType () == typeof(GameWin)) {
						this.GameWin ();
						Debug.Log ("GameWin====" + nextShape.GetText ());
				} else if (nextShape.GetType () == typeof(Dialogue)) {

						clearChatObjects ();
						// The mapping is a comma-separated list of entries written as
						// key:expression; for example, with three entries and the default indexes
						// 1 and 2, entry 0 goes to Mellerex (mellerexIndex 0), entry 1 to Thakur
						// and entry 2 to Chauka.
						string[] array = ((Dialogue)nextShape).getSpotMappingId ().Split (",".ToCharArray ());
					for (int i = 0; i < array.Length; i++) {
						// Defaults for short lists: with one entry Thakur falls back to
						// ThakurMall, and Mellerex keeps whatever expression it had before if its
						// index is outside the list.
						if (array.Length == 1) {
							thakurMappingText = "ThakurMall";
						}
						if (array.Length == 2) {
							if (chaukaIndex == 2) {
								chaukaMappingText = "ChaukaBoring";
							}
							if (thakurIndex == 2) {
								thakurMappingText = "ThakurMall";
							}
						}
						// Chauka is reset to the default on every pass, so its entry survives only
						// when chaukaIndex is the last index in the list.
						chaukaMappingText = "ChaukaBoring";
						if (i == mellerexIndex) {
							mappingStringMellerex = array [i];
							// Takes the text after the first colon; an entry with no colon makes
							// the [1] index throw.
							anshularray = mappingStringMellerex.Split (":".ToCharArray ());
							mellerexMappingText = anshularray [1];
						}
						if (i == thakurIndex) {
							mappingStringThakur = array [i];
							thakurarray = mappingStringThakur.Split (":".ToCharArray ());
							thakurMappingText = thakurarray [1];
						}
						if (i == chaukaIndex) {
							mappingStringChauka = array [i];
							chaukaarray = mappingStringChauka.Split (":".ToCharArray ());
							chaukaMappingText = chaukaarray [1];
						}
							
					}

					// The spot id chooses the speaker: s1_msg goes to Mellerex, s2_msg to Thakur
					// and s3_msg to Chauka; any other value, or null, shows no bubble, but
					// expressions still change.
					string spotId = ((Dialogue)nextShape).getSpotId ();
					if (spotId != null) {
						if (spotId.Equals ("s1_msg")) {
							recieveMellerex (((Dialogue)nextShape).GetText (), mellerexMappingText, spotId, ((Dialogue)nextShape).getTypeOfDialog (), ((Dialogue)nextShape).getVoiceOver ());
						} else if (spotId.Equals ("s2_msg")) {
							recieveThakur (nextShape.GetText (), thakurMappingText, spotId, ((Dialogue)nextShape).getTypeOfDialog (), ((Dialogue)nextShape).getVoiceOver ());
						} else if (spotId.Equals ("s3_msg")) {
	
							recieveChauka (nextShape.GetText (), thakurMappingText, spotId, ((Dialogue)nextShape).getTypeOfDialog (), ((Dialogue)nextShape).getVoiceOver ());
						}
					}
					
					Debug.Log ("dialog====" + nextShape.GetText ());

					changeExpressions (mellerexMappingText, thakurMappingText, chaukaMappingText);
				
				} else if (nextShape.GetType () == typeof(Timer)) {

					Debug.Log ("Timer====" + nextShape.GetTime ());
				} else if (nextShape.GetType () == typeof(PrizeDeductor)) {
					Debug.Log ("PrizeDeductor====" + nextShape.GetText ());
					receivePrizeDeductor (((PrizeDeductor)nextShape).getPrize ());
				} else if (nextShape.GetType () == typeof(CharacterTransition)) {
					Debug.Log ("CharacterTransition====" + nextShape.GetText ());
					// Only starts the movement by setting the target and flag; Update then carries
					// it out over the following frames.
					receiveCharacterTransition (((CharacterTransition)nextShape).getCharId (), ((CharacterTransition)nextShape).getDestSpot ());
				} else if (nextShape.GetType () == typeof(PropsChanger)) {
					Debug.Log ("PropsChanger====" + nextShape.GetText ());
					recievePropsChanger (((PropsChanger)nextShape).getSpotMapping (), ((PropsChanger)nextShape).isReset ());
				} else if (nextShape.GetType () == typeof(SoundEffect)) {
					recieveSoundSfx (((SoundEffect)nextShape).getFileName (), ((SoundEffect)nextShape).getAction (), ((SoundEffect)nextShape).isInLoop ());
					Debug.Log ("SoundEffect====" + nextShape.GetText ());
				} else if (nextShape.GetType () == typeof(RectSceneChanger)) {
						Debug.Log ("rectscenechagaer====" + nextShape.GetText ());
						receiveScenChanger (nextShape.GetText ());
				} else if (nextShape.GetType () == typeof(RectGift)) {
						Debug.Log ("RectGift====");
						receivegift (nextShape);
				} else if (nextShape.GetType () == typeof(ClearSpot)) {
						Debug.Log ("Characterspot====");
						recieveclearSpot (((ClearSpot)nextShape).getSpotMapping ());
				} else if (nextShape.GetType () == typeof(BgSelector)) {
						Debug.Log ("BgSelector====");
						receiveBgSelector (((BgSelector)nextShape).getBgName (), ((BgSelector)nextShape).getSpotMapping (), ((BgSelector)nextShape).isReset ());
				} else if (nextShape.GetType () == typeof(RectConditionalChooser)) {

						Debug.Log ("RectConditionalChooser====");
						receiveConditional ();
				}

			// Cleared after dispatch, so the same shape is not handled again until the next job
			// callback sets reset.
			reset = false;
		}
		
		// The flag is not cleared on arrival, so the character stays parked on the target while
		// the flag remains set.
		if (isReceiveCharacterTransitionMellerex) {
			journeyLength = Vector3.Distance (MellerexObject.transform.localPosition, positionMellerex);
			float distCovered = 5.0f;
			// A fixed step of 5 units per frame: at 20 units away the fraction is 0.25, giving one
			// 5-unit step; within 5 units the fraction reaches 1 or more, and Lerp clamps it, so
			// the character lands exactly on the target.
			float fracJourney = distCovered / journeyLength;
			MellerexObject.transform.localPosition = Vector3.Lerp (MellerexObject.transform.localPosition, positionMellerex, fracJourney);
		}
		
		if (isDecisionReceive == true) {
			panOut ();
		}
		if (isDecisionSelected == true) {
			panIn ();
		}
	}

	/// <summary>
	/// Splits the list into key:name entries and reads each name; an entry without a colon throws.
	/// </summary>
	public void recievePropsChanger(string propsName,bool isreset){
		string entry;
		string[] parts;
		string propName;
		string[] entries = propsName.Split (",".ToCharArray ());
		for (int i = 0; i < entries.Length; i++) {
			entry = entries [i];
			parts = entry.Split (":".ToCharArray ());
			propName = parts [1];
		}
	}

	/// <summary>
	/// Subtracts the parsed amount from the shared currency and stores it in rmsAmount; a
	/// non-numeric prize makes int.Parse throw, and no lower bound is checked, so the total can go
	/// negative.
	/// </summary>
	public void receivePrizeDeductor(string prize){

		Debug.Log ("StartGame.totalCurrency ==="+StartGame.totalCurrency);
		int receivePrize = int.Parse (prize);

		StartGame.totalCurrency = StartGame.totalCurrency -  receivePrize;
		PlayerPrefs.SetInt ("rmsAmount", StartGame.totalCurrency);
		Debug.Log ("StartGame.totalCurrency ==="+receivePrize);
		Debug.Log ("StartGame.totalCurrency ==="+StartGame.totalCurrency);
	}

	/// <summary>
	/// Branches the story on whether the player can afford the price: with price 500 and currency
	/// 300 it follows out connector 0, and with currency 500 or more it follows connector 1.
	/// </summary>
	public void receiveConditional()
	{
		string prize = ((RectConditionalChooser)nextShape).getPrize ();
		conditionlValue = int.Parse (prize);
		Debug.Log ("conditionlValue =="+conditionlValue);
		// Writes the price into the in-app purchase panel, found by child position, so the panel's
		// hierarchy order must stay fixed.
		StartGame.instance.objInappPurchase.transform.GetChild (1).GetChild (1).GetComponent<Text> ().text = conditionlValue + string.Empty;
		int value = int.Parse (prize);

		OutConnector[] outconnects = ((RectConditionalChooser)nextShape).getAllOutConnections();
		
		if (StartGame.totalCurrency < value) {

			// An ID of -1 means the connector is unlinked; the current shape then stays unchanged
			// and the job below re-reads it.
			if(outconnects[0].GetConnectedInConnectorID()!=-1){
				APShapeElement shp = findShape(outconnects[0].GetConnectedInConnectorID());
				if(shp!=null){
					shape.setCurrentShape(shp);
					shape.setParentShape(null);
				}
			}

		}else
		{
			if(outconnects[1].GetConnectedInConnectorID()!=-1){
				APShapeElement shp = findShape(outconnects[1].GetConnectedInConnectorID());
				if(shp!=null){
					shape.setCurrentShape(shp);
					shape.setParentShape(null);
				}
			}
		}	

		// The job is queued with zero delay whether or not the branch moved the current shape.
		job.ReadNextShape readjb = new job.ReadNextShape(readNextShapeFromJob);
		job jb = new job(shape,0, readjb, true,0,clipsDictionary);
		StartGame.instance.jobsList.Add(jb);	
	}

	/// <summary>
	/// Slides the background, tables and table bar upward, one step per frame, while a decision or
	/// gift is shown.
	/// </summary>
	public void panOut()
	{
		Debug.Log(Bg.anchoredPosition.y);
		// The limit is checked before moving: starting at y 0 with 10-unit steps, the background
		// reaches 140 on the fourteenth call and the next call clears the flag.
		if(Bg.anchoredPosition.y>130){
			isDecisionReceive = false;
			return;
		}
		// Vector2.Lerp clamps its fraction to 1, so a fraction of 10 or 20 yields the end point
		// and each call moves by exactly 10, 12 or 20 units.
		Bg.offsetMin = Vector2.Lerp(Bg.offsetMin,Bg.offsetMin+new Vector2(0f,10f),10f);
		Bg.offsetMax = Vector2.Lerp(Bg.offsetMax,Bg.offsetMax+new Vector2(0f,10f),10f);
		
		tables.offsetMin = Vector2.Lerp(tables.offsetMin,tables.offsetMin+new Vector2(0f,12f),10f);
		tables.offsetMax = Vector2.Lerp(tables.offsetMax,tables.offsetMax+new Vector2(0f,12f),10f);
		
		tableBar.offsetMin = Vector2.Lerp(tableBar.offsetMin,tableBar.offsetMin+new Vector2(0f,20f),20f);
		tableBar.offsetMax = Vector2.Lerp(tableBar.offsetMax,tableBar.offsetMax+new Vector2(0f,20f),20f);
	}

	/// <summary>
	/// Reverses panOut with the same step sizes until the background's y falls below 10; both
	/// enable methods set the flag, so this also runs on activation.
	/// </summary>
	public void panIn()
	{
		Debug.Log(Bg.anchoredPosition.y);
		if(Bg.anchoredPosition.y<10){
			isDecisionSelected = false;
			return;
		}
		Bg.offsetMin = Vector2.Lerp(Bg.offsetMin,Bg.offsetMin-new Vector2(0f,10f),10f);
		Bg.offsetMax = Vector2.Lerp(Bg.offsetMax,Bg.offsetMax-new Vector2(0f,10f),10f);
		
		tables.offsetMin = Vector2.Lerp(tables.offsetMin,tables.offsetMin-new Vector2(0f,12f),10f);
		tables.offsetMax = Vector2.Lerp(tables.offsetMax,tables.offsetMax-new Vector2(0f,12f),10f);
		
		tableBar.offsetMin = Vector2.Lerp(tableBar.offsetMin,tableBar.offsetMin-new Vector2(0f,20f),20f);
		tableBar.offsetMax = Vector2.Lerp(tableBar.offsetMax,tableBar.offsetMax-new Vector2(0f,20f),20f);
	}

	/// <summary>
	/// Relies on each dictionary holding the keys 0 to length-1, which OnEnable builds from the
	/// same arrays.
	/// </summary>
	public void clearChatObjects()
	{
		for (int i = 0; i < mellerexBubbles.Length; i++) {
			mellerexBubblesDictonary [i].SetActive (false);
		}
		for (int i = 0; i < thakurBubbles.Length; i++) {

			thakurBubblesDictonary [i].SetActive (false);
		}
		for (int i = 0; i < chaukaBubbles.Length; i++) {

			chaukaBubblesDictonary [i].SetActive (false);
		}
	}
	public void setSelectedOption(int option)
	{
		selectedIndex = option;
	}

	public void setSelectedText(string text)
	{
		selectedText = text;
	}

	/// <summary>
	/// Closes the decision: it starts the pan back in, follows the chosen branch, hides the options
	/// panel and destroys the old buttons.
	/// </summary>
	public void send()
	{
		isDecisionSelected = true;
		isDecisionPresent = false;
		setnextShpeFromDecieson ();
		optionRect.SetActive (false);

		removePrevDecisions ();


	}
	/// <summary>
	/// Follows the chosen node's out connector. If the target is a single-element RectSceneShape,
	/// the job waits for the connector's own time; otherwise the job runs at once. If no shape
	/// matches the ID, the decision stays current and is read again.
	/// </summary>
	public void setnextShpeFromDecieson()
	{
		Decision dec = (Decision)nextShape;
		ArrayList decisionNodes = dec.GetDecisionNodes ();
		DecisionNode decisionNode = (DecisionNode)decisionNodes [selectedIndex];
		int connectionid = decisionNode.GetOutConnector ().GetConnectedInConnectorID ();
		prevshape = nextShape;
		nextShape = findShape (connectionid);
		if (nextShape != null) {
			if (nextShape.GetType () == typeof(RectSceneShape)) {
				if (((RectSceneShape)nextShape).size () == 1) {
					shape.setCurrentShape (nextShape);
					shape.setParentShape (null);
					// prevshape holds the shape just cast to Decision, so a single-element scene
					// shape takes this delayed path.
					if (prevshape.GetType () == typeof(Decision)) {
						job.ReadNextShape readjb1 = new job.ReadNextShape (readNextShapeFromJob);
						job jb1 = new job (shape, (decisionNode.GetOutConnector ().GetTime ()), readjb1, true, 0, clipsDictionary);
						StartGame.instance.jobsList.Add (jb1);	
						return;
					}
				} else {
					shape.setCurrentShape (nextShape);
					shape.setParentShape (null);
				}
			} else {
				shape.setCurrentShape (nextShape);
				shape.setParentShape (null);
			}
		}

		if (shape.getCurrentShape ().GetType () == typeof(Dialogue) ) {
			
			// A voice-over name missing from clipsDictionary makes this lookup throw.
			lenght = clipsDictionary [((Dialogue)shape.getCurrentShape ()).getVoiceOver ()];
			
		}
		job.ReadNextShape readjb = new job.ReadNextShape(readNextShapeFromJob);
		job jb = new job(shape, 0, readjb, true,0, clipsDictionary);
		StartGame.instance.jobsList.Add(jb);	
	}
	/// <summary>
	/// Advances past a RectSceneChanger once its fade ends, recomputes the voice-over length for
	/// the new shape and queues its job; any other shape type is left alone.
	/// </summary>
	public void setnextShpeFromSceneChanger()
	{
		fromReadAfterFader = true;
		if (nextShape.GetType () == typeof(RectSceneChanger)) {
			RectSceneChanger dec = (RectSceneChanger)nextShape;
			int connectionid = dec.getOutConnector ().GetConnectedInConnectorID ();
			nextShape = findShape (connectionid);
			if (nextShape != null) {
				shape.setCurrentShape (nextShape);
				shape.setParentShape (null);
			}
			lenght = 0;
			if (shape.getCurrentShape ().GetType () == typeof(Dialogue) ) {
				
				lenght = clipsDictionary [((Dialogue)shape.getCurrentShape ()).getVoiceOver ()];
				
			}
			job.ReadNextShape readjb = new job.ReadNextShape(readNextShapeFromJob);
			job jb = new job(shape, 0, readjb, true,lenght, clipsDictionary);
			StartGame.instance.jobsList.Add(jb);	
			istrue = false;
		}	
	}

	public void scenechangerLoading()
	{
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so indexing children by position while looping
	/// does not skip any.
	/// </summary>
	public void removePrevDecisions()
	{
		for (int i = 0; i < optionContainer.transform.childCount; i++) {
			Destroy(optionContainer.transform.GetChild(i).gameObject);
		}
	}
	
	/// <summary>
	/// Linear search of the substory's scenes by ID; returns null when none matches, and callers
	/// then keep the current shape.
	/// </summary>
	public APShapeElement findShape(int id){
		
		
		SubStory subs = shape.getSubstories ();
		ArrayList scenes = subs.GetScenes ();
		for (int i = 0; i < scenes.Count; i++) {
			APShapeElement element = (APShapeElement) scenes [i];
			if(element.GetId () == id){
				return element;
			}
		}
	
		return null;
	}
	/// <summary>
	/// Setting m3failcount to 1 records the loss; the enable path resets it to 0.
	/// </summary>
	public	void GameOver()
	{
		PlayerPrefs.SetInt ("m3failcount",1);
		PlayerPrefs.Save();
		HeyzapController.instance.ShowIntertialAds();
		flurryAdapter.Instance.eventFlurry ("Level 2 loss");
		gameOverobj.SetActive (true);
	}

	public	void GameWin()
	{
		HeyzapController.instance.ShowIntertialAds();
		flurryAdapter.Instance.eventFlurry ("Level 2 win");
		gameWinobj.SetActive (true);
	}

	/// <summary>
	/// Only the name Mellerex raises a movement flag, but a d_1 or d_2 destination updates
	/// positionMellerex for any character name; other destination codes keep the previous target.
	/// </summary>
	public void receiveCharacterTransition(string name,string destvalue)
	{
		clearChatObjects ();
		if (name.Equals ("Mellerex")) {
			isReceiveCharacterTransitionMellerex = true;
			isReceiveCharacterTransitionChauka = false;
			isReceiveCharacterTransitionThakur = false;
		}

		if(destvalue!=null && destvalue.Equals("d_2")){
			positionMellerex = destTranssform2_Mellerex.localPosition;
		}
		if(destvalue!=null && destvalue.Equals("d_1")){
			positionMellerex = destTranssform1_Mellerex.localPosition;
		}

	}

	/// <summary>
	/// Switches on the background name: in-app panel, the two mini-games, or home. Only home queues
	/// a job to resume the story; the other branches wait for a button handler to continue.
	/// </summary>
	public void receiveBgSelector(string bgname,string spot,bool isreset)
	{
		if(bgname.Equals("inapp_bg")){
			clearChatObjects();
			inappObj.SetActive(true);
		}else if(bgname.Equals("minigame_bg")){
			isMissionThreeComplete = true;
			clearChatObjects();
			tadoMiniGameObj.SetActive(true);

		}else if(bgname.Equals("home")){
			isMissionThreeComplete = false;
			if(paperTossMiniGameObj.activeSelf)
			{
				paperTossMiniGameObj.SetActive(false);
			}
			job.ReadNextShape readjb = new job.ReadNextShape(readNextShapeFromJob);
			job jb = new job(shape, shape.getCurrentShape().GetTime(), readjb,true, lenght, clipsDictionary);
			StartGame.instance.jobsList.Add(jb);

		}else if(bgname.Equals("minigame1")){
			isMissionThreeComplete = true;
			if(!paperTossMiniGameObj.activeSelf)
			{
				paperTossMiniGameObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Opens the cinema or the second mini-game in place of the traffic signal and holds story
	/// dispatch while it is open.
	/// </summary>
	public void Mission3SubMissionEnd(string bgname,string spot,bool isreset)
	{
		if (bgname.Equals ("movie")) {
			isMissionThreeComplete = true;
			trafficSignal.SetActive(false);
			cinemaHallObj.SetActive(true);
		}else if(bgname.Equals ("minigame2")) {
			isMissionThreeComplete = true;
			trafficSignal.SetActive(false);
			tadoMiniGameObj.SetActive(true);
		}
	}

	/// <summary>
	/// The loop runs to completion within this one call, stepping by 0.1 until x passes -540, and
	/// then destroys the spot1 character.
	/// </summary>
	public void recieveclearSpot(string spotID) {

		if (spotID.Equals ("spot1")) {
			Vector3 pos = mellerex.transform.localPosition;
			while (pos.x > -540) {
				pos.x -= 0.1f;
				mellerex.transform.localPosition = pos;
			}
			if(pos.x <-540){
				mellerex.SetActive(false);
				DestroyImmediate(mellerex);
			}
		} 
		Debug.Log ("width ==="+Screen.width);

	}

	public void recieveSoundSfx(string filename,int action,bool isInloop)
	{
	}


	/// <summary>
	/// Releases the story hold after a mini-game, marks m3home as 1, restarts the home music and
	/// resumes the story from the current shape.
	/// </summary>
	public void clickedMinigame()
	{
		isMissionThreeComplete = false;
		PlayerPrefs.SetInt ("m3home",1);
		PlayerPrefs.Save();
		audioBg.clip = (AudioClip)Resources.Load ("sounds/BGSounds/homeBG");
		audioBg.Play ();
		audioBg.loop = true;
		job.ReadNextShape readjb = new job.ReadNextShape(readNextShapeFromJob);
		job jb = new job(shape, 0, readjb, true,0, clipsDictionary);
		StartGame.instance.jobsList.Add(jb);	
	}
	
	public void clickedInappBack()
	{
		inappObj.SetActive (false);
		job.ReadNextShape readjb = new job.ReadNextShape(readNextShapeFromJob);
		job jb = new job(shape, 0, readjb, true,0, clipsDictionary);
		StartGame.instance.jobsList.Add(jb);	
	}

	/// <summary>
	/// Adds a fixed amount per known product ID (1600, 2400 or 2880); an unknown ID leaves the
	/// total unchanged, though it is still stored.
	/// </summary>
	public void clickedInappPurchase(string productId)
	{
	 	Debug.Log("inapp product id"+productId);
		Debug.Log("inapp total currency------1"+StartGame.totalCurrency);
		switch(productId) 
		{
		    case "com.zenvilin.pkp2_pack1":
			StartGame.totalCurrency = StartGame.totalCurrency + 1600;
			break;
		
		    case "com.zenvilin.pkp2_pack2":
			StartGame.totalCurrency = StartGame.totalCurrency + 2400;
			break;
		
		    case "com.zenvilin.pkp2_pack3":
			StartGame.totalCurrency = StartGame.totalCurrency + 2880;
			break;

		}
		PlayerPrefs.SetInt ("rmsAmount", StartGame.totalCurrency);
		Debug.Log("inapp total currency------2"+StartGame.totalCurrency);

	}

	/// <summary>
	/// Free box 1 follows connector 2; box 2 costs 650 and follows connector 0; box 3 costs 400 and
	/// follows connector 1. With 500 currency, box 2 shows the not-enough-money menu and returns
	/// without queuing a job, while box 3 leaves 100.
	/// </summary>
	public void clickedGiftBox()
	{
		OutConnector[] outconnects = ((RectGift)nextShape).getAllOutConnections();
		if (startMissions.giftbox1Clicked) {
			

			if(outconnects[2].GetConnectedInConnectorID()!=-1){
				APShapeElement shp = findShape(outconnects[2].GetConnectedInConnectorID());
				if(shp!=null){
					shape.setCurrentShape(shp);
					shape.setParentShape(null);
				}
			}
		} else if (startMissions.giftbox2Clicked) {
			if (StartGame.totalCurrency >= 650) {
				StartGame.totalCurrency = StartGame.totalCurrency - 650;
			}else {
				startMissions.giftbox2Clicked = false;
				StartGame.instance.objMenuNotEnoughMoney.SetActive(true);
				return;
			}
			if(outconnects[0].GetConnectedInConnectorID()!=-1){
				APShapeElement shp = findShape(outconnects[0].GetConnectedInConnectorID());
				if(shp!=null){
					shape.setCurrentShape(shp);
					shape.setParentShape(null);
				}
			}
		} else if (startMissions.giftbox3Clicked) {
			if (StartGame.totalCurrency >= 400) {
				StartGame.totalCurrency = StartGame.totalCurrency - 400;
			}else {
				startMissions.giftbox3Clicked = false;
				StartGame.instance.objMenuNotEnoughMoney.SetActive(true);
				return;
			}

			if(outconnects[1].GetConnectedInConnectorID()!=-1){
				APShapeElement shp = findShape(outconnects[1].GetConnectedInConnectorID());
				if(shp!=null){
					shape.setCurrentShape(shp);
					shape.setParentShape(null);
				}
			}
		}
		// Reached also when no box flag is set; the gift panel then closes and the current shape
		// is read again.
		startMissions.giftbox1Clicked = false;
		startMissions.giftbox2Clicked = false;
		startMissions.giftbox3Clicked = false;
		isDecisionSelected = true;
		giftObj.SetActive (false);
		PlayerPrefs.SetInt ("rmsAmount", StartGame.totalCurrency);

		job.ReadNextShape readjb = new job.ReadNextShape(readNextShapeFromJob);
		job jb = new job(shape, 0, readjb, true,0, clipsDictionary);
		StartGame.instance.jobsList.Add(jb);	
	}

	/// <summary>
	/// Shows the gift boxes and pans the view out; the story waits here until clickedGiftBox queues
	/// a job.
	/// </summary>
	public void receivegift(APShapeElement nextshape)
	{
		isDecisionReceive = true;
		giftObj.SetActive (true);
	}

	public void receiveScenChanger(string text)
	{
		clearChatObjects ();	
		FaderHandler.instance.receiveScenChanger (text);
	}

	/// <summary>
	/// Creates one button per decision node from the first option template, numbered in node order,
	/// so the index a button reports matches its node in GetDecisionNodes.
	/// </summary>
	public void receiveDecieson(APShapeElement nexshape){
		Decision dec = (Decision)nexshape;
		ArrayList decisionNodes = dec.GetDecisionNodes ();

		decisionObjects = new GameObject[decisionNodes.Count*2];
		optionRect.SetActive (true);
		int index = 0; 
		foreach (DecisionNode decisionNode in decisionNodes) {
			string decisonText = decisionNode.GetText ();

			GameObject button = Instantiate(OptionObj[0]);
			button.SetActive(true);
			// Setting the parent this way keeps world scale, so local scale is reset to one to
			// match the template.
			button.transform.parent = optionContainer.transform;
			button.transform.localScale = Vector3.one;
			button.transform.GetChild(0).GetComponent<Text>().text= decisonText;

			button.transform.GetComponent<options>().setText( decisonText);
			button.transform.GetComponent<options>().setIndex(index++);

		}
	}

	void screenPaning()
	{
	}

	/// <summary>
	/// Waits briefly so the layout has sized the options panel, then offsets the panel by its own
	/// height.
	/// </summary>
	IEnumerator SetOption(){
		yield return new WaitForSeconds (0.02f);
		float optionRectHeight =  optionRect.GetComponent<RectTransform>().rect.height;
		optionRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,optionRectHeight);
	}
	/// <summary>
	/// Plays the voice-over and shows Mellerex's bubble for this dialogue type; the Thakur and
	/// Chauka methods below work the same way.
	/// </summary>
	public void recieveMellerex(string str,string spotmapping,string spotid,int type,string voiceover){
		if (voiceover != null) {
			// Resources paths take no file extension, so the last four characters are removed; a
			// name shorter than four characters makes Substring throw.
			voiceover = voiceover.Substring (0, voiceover.Length - 4);
		}
		audio.clip =  (AudioClip)Resources.Load("sounds/m3home/"+voiceover);
		if(audio.clip!=null){
			audio.Play ();
		}

		// A type with no matching bubble makes the dictionary lookup throw; the text goes into a
		// child reached by fixed positions, three levels down.
		mellerexBubblesDictonary [type].SetActive (true);
		mellerexBubblesDictonary [type].transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = str;
		
	}
	
	public void recieveChauka(string str,string spotmapping,string spotid,int type,string voiceover){
		if (voiceover != null) {
			voiceover = voiceover.Substring (0, voiceover.Length - 4);
		}
		audio.clip =  (AudioClip)Resources.Load("sounds/m3home/"+voiceover);
		if(audio.clip!=null){
			audio.Play ();
		}
		chaukaBubblesDictonary [type].SetActive (true);
		chaukaBubblesDictonary [type].transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = str;

	}

	public void recieveThakur(string str,string spotmapping,string spotid,int type,string voiceover){
		if (voiceover != null) {
			voiceover = voiceover.Substring (0, voiceover.Length - 4);
		}
		audio.clip =  (AudioClip)Resources.Load("sounds/m3home/"+voiceover);
		if(audio.clip!=null){
			audio.Play ();
		}
		thakurBubblesDictonary [type].SetActive (true);
		thakurBubblesDictonary [type].transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = str;

	}
	/// <summary>
	/// Hides every expression of each character, then shows the one named; names are lowercased to
	/// match the keys, so ChaukaBoring finds chaukaboring, and an unknown name throws.
	/// </summary>
	public void changeExpressions(string anshulex,string thakurEx,string chaukaEx)
	{
		Debug.Log ("mellerex express ==="+anshulex);
		Debug.Log ("thakur express ==="+thakurEx);
		Debug.Log ("chauka express ==="+chaukaEx);

		anshulex = anshulex.ToLower ();
		thakurEx = thakurEx.ToLower ();
		chaukaEx = chaukaEx.ToLower ();

		for (int i = 0; i < mellerexExpressions.Length; i++) {
					mellerexExpressions [i].SetActive (false);
		}
		mellerexExp [anshulex].SetActive (true);

		for (int i = 0; i < thakurExpressions.Length; i++) {
			thakurExpressions [i].SetActive (false);
		}
		thakurExp [thakurEx].SetActive (true);

		for (int i = 0; i < chaukaExpressions.Length; i++) {
			chaukaExpressions [i].SetActive (false);
		}
		chaukaExp [chaukaEx].SetActive (true);

	}
	public void changeExpressionsWaiter(string chaukaEx)
	{
		Debug.Log ("waiter express ==="+chaukaEx);
		chaukaEx = chaukaEx.ToLower ();	
		
		for (int i = 0; i < chaukaExpressions.Length; i++) {
			chaukaExpressions [i].SetActive (false);
		}
		chaukaExp [chaukaEx].SetActive (true);
	}

	void SetScrollRect()
	{
	}
	
	/// <summary>
	/// The job callback: it stores the shape for Update to dispatch. While paused, the shape is
	/// stored but not dispatched, because Update acts only when reset is true.
	/// </summary>
	public void readNextShapeFromJob(shapeHandler chat)
	{

		nextShape = chat.getCurrentShape ();
		parentShape = chat.getParentShape ();
		reset = true;
		if(startMissions.isPauseEnable==true){
			reset = false;
		}
	}

	/// <summary>
	/// Called when a fade ends, to move the story past the scene changer.
	/// </summary>
	public void readAfetrFader(shapeHandler chat)
	{
		fromReadAfterFader = true;
		setnextShpeFromSceneChanger ();
	}
	
	#endregion
	private static Dictionary<string , int > lb;

	public void clickOnReplayGameOver()
	{
		Application.LoadLevel("mingameScene");
	}	

	public void PauseResume()
	{
		startMissions.isPauseEnable = false;
	}

	int numOfRetry;
	/// <summary>
	/// Toggles pause by pausing or resuming both audio sources and the shared pause flag; it has no
	/// effect during scene changes, background changes and end screens, or before any shape has
	/// arrived.
	/// </summary>
	public void pauseGame()
	{
		if (nextShape != null && nextShape.GetType () != typeof(RectSceneChanger) && nextShape.GetType () != typeof(BgSelector) && nextShape.GetType () != typeof(GameOver) && nextShape.GetType () != typeof(GameWin) ) {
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

	public void Clickpause()
	{

	}

	/// <summary>
	/// A win resumes the story through clickedMinigame; a loss shows the game-over panel and raises
	/// the next attempt's difficulty by 10.
	/// </summary>
	public void PaperTossGameResult(bool result){
		if (result) {
			clickedMinigame();
		} else {
			gameOverobj.SetActive (true);
			numOfRetry++;
			paperTossDifficulty = paperTossDifficulty + 10; 
		}
	}

	/// <summary>
	/// Ignored while the pause menu is open; otherwise it toggles the settings panel together with
	/// the shared pause flag, except during scene and background changes.
	/// </summary>
	public void ClickSettingIcon()
	{
		if (startMissions.instance.isPauseClicked == false) 
		{
			if (nextShape == null) {
				return;
			}
			if (nextShape.GetType () != typeof(RectSceneChanger) && nextShape.GetType () != typeof(BgSelector) ) {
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
}

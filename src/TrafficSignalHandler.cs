/*
 * Plays a scripted in-car conversation scene. The enable paths load the "m3car" story and queue a
 * job, and each job reports back through readNextShapeFromJob, which stores the shape in nextShape
 * and raises reset. Update then dispatches that shape by its exact runtime type: dialogue bubbles
 * with voice-over and expressions for five speaker groups, decision options, car panel moves,
 * currency changes, gifts, the bank screen and the win or lose panels. Further steps are queued as
 * new jobs on StartGame.instance.jobsList, which the disable paths dispose and clear. The reset,
 * isPauseEnable and isCarMissionComplete flags together decide whether a stored shape is
 * dispatched.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TrafficSignalHandler : MonoBehaviour
{
	public const int mellerexIndex =0;
	public const int chikuIndex=1;
	public Texture atexture;
	public GameObject settingGameobj;
	public GameObject pauseGameobj;
	public GameObject gameOverobj;
	public GameObject gameWinobj;
	public GameObject inappObj;

	public RectTransform Bg;
	public RectTransform tables;
	public RectTransform tableBar;
	float top = 0;
	float bottom= 0;

	public GameObject[] phoneBubbles;
	/// <summary>
	/// Keyed by position in phoneBubbles. The int key is the dialogue type that the recieve methods
	/// pass in, so a type must be below the array length or the lookup throws.
	/// </summary>
	Dictionary<int,GameObject> phoneBubblesDictonary;

	public GameObject[] mellerexBubbles;
	Dictionary<int,GameObject> mellerexBubblesDictonary;

	public GameObject[] chikuBubbles;
	Dictionary<int,GameObject> chikuBubblesDictonary;

	public GameObject[] policeBubbles;
	Dictionary<int,GameObject> policeBubblesDictonary;

	public GameObject[] chakkaBubbles;
	Dictionary<int,GameObject> chakkaBubblesDictonary;

	public GameObject[] mellerexExpressions;
	/// <summary>
	/// Keyed by lowercased object name and filled in the enable paths. changeExpressions lowercases
	/// its argument before the lookup, so story names match regardless of case. Two objects whose
	/// names differ only in case make Add throw.
	/// </summary>
	Dictionary<string,GameObject> mellerexExp;

	public GameObject[] chikuExpressions;
	Dictionary<string,GameObject> chikuExp;

	public GameObject[] policeExpressions;
	Dictionary<string,GameObject> policeExp;

	public GameObject[] chakkaExpressions;
	Dictionary<string,GameObject> chakkaExp;

	public bool fromReadAfterFader = false;

	public bool isCarMissionComplete = false;


	public string scene;

	public Color myColor;

	public Animator anim;
	/// <summary>
	/// Credited to StartGame.totalCurrency in OnEnable. Each PrizeDeductor lowers it, and GameOver
	/// takes back whatever is left. Neither enable path resets it, so it keeps its reduced value
	/// across re-enables of this component.
	/// </summary>
	int totalPrizeMoney = 1400;
	public GameObject giftBoxheader;
	public GameObject giftObj;
	public GameObject giftBox;

	public GameObject fade;
	public GameObject sceneChanger;



	public GameObject SendObj ;
	public GameObject RecieveObj ;
	public GameObject mellerex ;
	public GameObject Chiku;

	public StoryPicker stropick;

	/// <summary>
	/// Last shape delivered by a job. Update dispatches it, and the decision, scene-changer and
	/// conditional methods follow its out connectors.
	/// </summary>
	APShapeElement nextShape;
	APShapeElement parentShape;

	/// <summary>
	/// Index into the current Decision's node list, set through setSelectedOption. It starts at -1,
	/// so send needs an option chosen first or the node lookup throws.
	/// </summary>
	int selectedIndex = -1;

	public GameObject[] OptionObj;



	public GameObject optionRect;
	public GameObject optionContainer;
	//-----------------------------------------------


	public static TrafficSignalHandler Instance = null;
	/// <summary>
	/// After a CharacterTransition at most one of these three is true. While it stays set, Update
	/// moves carNCharBG toward the matching panel each frame.
	/// </summary>
	bool isReceiveCharacterTransitionPolice;
	bool isReceiveCharacterTransitionChiku;
	bool isReceiveCharacterTransitionChakka;

	public Transform destTranssform1_Panel;
	public Transform destTranssform2_Panel;
	float journeyLength  ;
	public GameObject carNCharBG;
	public GameObject carDest;

	//-----------------------------------------------

	//--------------------Sounds-----------------

	public AudioSource audio;
	public AudioSource audioBg ;
	public AudioSource audioSfx ;

	public AudioClip[] clips;

	/// <summary>
	/// Maps each clip name to its length in seconds. The lookup key is a Dialogue's full
	/// getVoiceOver string, so a voice-over with no clip of exactly that name throws
	/// KeyNotFoundException.
	/// </summary>
	Dictionary<string,float> clipsDictionary;

	//--------------------Sounds-----------------

	shapeHandler shape;

	float lenght = 0;
	/// <summary>
	/// Raised by readNextShapeFromJob and cleared at the end of the dispatch block, so each
	/// delivered shape is handled once in Update.
	/// </summary>
	public bool reset = false;

	/// <summary>
	/// isDecisionReceive drives panOut every frame until the background rises above 250.
	/// isDecisionSelected, set by send, drives panIn until it drops below 0.
	/// </summary>
	bool isDecisionReceive = false;
	bool isDecisionSelected = false;

	string selectedText;

	APShapeElement prevshape;

	public bool isfader;
	/// <summary>
	/// Static, so the last conditional threshold stays readable through the class after this
	/// component is disabled.
	/// </summary>
	public static int conditionlValue = 0;

	/// <summary>
	/// Remember which character arrived last, so the next PrizeDeductor can check for an
	/// achievement. That deductor clears both flags.
	/// </summary>
	bool policeTransition;
	bool chakkaTransition;

	GameObject[] decisionObjects;
	public static bool isPause=false; 
	void Start () {




	}
	/// <summary>
	/// Bubbles are hidden first, using the dictionaries built by the enable paths. Then each queued
	/// job in StartGame.instance.jobsList is disposed and the list is cleared. Each audio source is
	/// stopped only if it has a clip.
	/// </summary>
	void OnDisable()
	{

		clearChatObjects ();
		for (int i = 0; i < StartGame.instance.jobsList.Count; i++) {
			job tempJob = StartGame.instance.jobsList [i] as job;
			tempJob.DisposeJob ();
		}
		StartGame.instance.jobsList.Clear ();

		if (audioBg != null) {

			if (audioBg.clip != null) {
				audioBg.Stop ();
			}
		}
		if (audio != null) {

			if (audio.clip != null) {
				audio.Stop ();
			}
		}
		Debug.Log("Disabled");
	}
	void OnEnable()
	{

		// Close every overlay and clear the shared pause and settings flags, which an earlier run
		// may have left set. While isPauseEnable stays true, Update would not dispatch any shape.
		pauseGameobj.SetActive (false);
		settingGameobj.SetActive (false);
		gameOverobj.SetActive (false);
		gameWinobj.SetActive (false);
		startMissions.instance.isPauseClicked = false;
		startMissions.instance.isSettingClicked = false;
		startMissions.isPauseEnable = false;
		// Put the car panel back at carDest, undoing any CharacterTransition moves from an earlier
		// run.
		carNCharBG.transform.position = carDest.transform.position;

		for (int i = 0; i < mellerexExpressions.Length; i++) {
			mellerexExpressions [i].transform.localScale = Vector3.one;
		}
		

		
		// Publish this component as the static Instance before any story shape is queued below.
		Instance = this;
		
		// Destroy is deferred to the end of the frame, so childCount stays fixed during this loop
		// and every leftover option button is removed.
		for (int i = 0; i < optionContainer.transform.childCount; i++) {
			Destroy (optionContainer.transform.GetChild (i).gameObject);
		}
		
		
		// Stop any car movement left from the last run and hide the police and chakka expressions.
		// Chiku stays hidden until its first line arrives.
		isReceiveCharacterTransitionPolice = false;
		isReceiveCharacterTransitionChiku = false;
		isReceiveCharacterTransitionChakka = false;
		isCarMissionComplete = false;
		Chiku.SetActive (false);
		
		
		for (int i = 0; i < policeExpressions.Length; i++) {
			policeExpressions [i].SetActive (false);
		}
		for (int i = 0; i < chakkaExpressions.Length; i++) {
			chakkaExpressions [i].SetActive (false);
		}
		fromReadAfterFader = false;

		reset = false;
		// Credit the scene's prize money up front. For example, with 1400 to credit and currency
		// 2000 the player starts at 3400, and PrizeDeductor and GameOver subtract from there.
		StartGame.totalCurrency += totalPrizeMoney;
		// Background loop loaded from Resources. Volume is 0.8 when music is on and 0 otherwise,
		// so with music off it keeps playing silently rather than stopping.
		audioBg.clip = Resources.Load<AudioClip> ("sounds/BGSounds/trafficBG");
		audioBg.Play ();
		audioBg.loop = true;
		if (StartGame.music == StartGame.musicOn) {
			if(audioBg.clip != null){
				audioBg.volume = 0.8f;
			}
		} else {
			
			if(audioBg.clip != null){
				audioBg.volume = 0;
			}
		}
		// Built before the story is read, because the first Dialogue's voice-over length is looked
		// up in it below. Duplicate clip names make Add throw.
		clipsDictionary = new Dictionary<string, float>();
		clipsDictionary.Clear ();
		for (int i = 0; i < clips.Length; i++) {
			clipsDictionary.Add(clips[i].name,clips[i].length);
		}
		// Bubble dictionaries map array index to object, which lets clearChatObjects and the
		// recieve methods address bubbles by dialogue type.
		mellerexBubblesDictonary = new Dictionary<int, GameObject>();
		mellerexBubblesDictonary.Clear ();
		for (int i = 0; i < mellerexBubbles.Length; i++) {
			mellerexBubblesDictonary.Add(i,mellerexBubbles[i]);
		}
		
		mellerexExp = new Dictionary<string, GameObject>();
		mellerexExp.Clear ();
		for (int i = 0; i < mellerexExpressions.Length; i++) {
			mellerexExp.Add(mellerexExpressions[i].name.ToLower(),mellerexExpressions[i]);
		}
		
		//--------------------------------chakravarty-----------------------------------
		
		chikuBubblesDictonary = new Dictionary<int, GameObject>();
		chikuBubblesDictonary.Clear ();
		for (int i = 0; i < chikuBubbles.Length; i++) {
			chikuBubblesDictonary.Add(i,chikuBubbles[i]);
		}
		
		chikuExp = new Dictionary<string, GameObject>();
		chikuExp.Clear ();
		for (int i = 0; i < chikuExpressions.Length; i++) {
			chikuExp.Add(chikuExpressions[i].name.ToLower(),chikuExpressions[i]);
		}
		
		
		
		//---------------------------------------------------------------------------------
		
		//--------------------------------jinni-------------------------------------------
		
		phoneBubblesDictonary = new Dictionary<int, GameObject>();
		phoneBubblesDictonary.Clear ();
		for (int i = 0; i < phoneBubbles.Length; i++) {
			phoneBubblesDictonary.Add(i,phoneBubbles[i]);
		}			
		

		
		//---------------------------------------------------------------------------------
		
		//--------------------------------police-----------------------------------------
		
		policeBubblesDictonary = new Dictionary<int, GameObject>();
		policeBubblesDictonary.Clear ();
		for (int i = 0; i < policeBubbles.Length; i++) {
			policeBubblesDictonary.Add(i,policeBubbles[i]);
		}
		
		policeExp = new Dictionary<string, GameObject>();
		policeExp.Clear ();
		for (int i = 0; i < policeExpressions.Length; i++) {
			policeExp.Add(policeExpressions[i].name.ToLower(),policeExpressions[i]);
		}
		
		//---------------------------------------------------------------------------------
		chakkaBubblesDictonary = new Dictionary<int, GameObject>();
		chakkaBubblesDictonary.Clear ();
		for (int i = 0; i < chakkaBubbles.Length; i++) {
			chakkaBubblesDictonary.Add(i,chakkaBubbles[i]);
		}
		
		chakkaExp = new Dictionary<string, GameObject>();
		chakkaExp.Clear ();
		for (int i = 0; i < chakkaExpressions.Length; i++) {
			chakkaExp.Add(chakkaExpressions[i].name.ToLower(),chakkaExpressions[i]);
		}
		
		//---------------------------------------------------------------------------------
		
		
		
		shape = null;
		
		
		// Read the "m3car" story from its start. The first job waits that shape's own GetTime. For
		// a Dialogue it also carries the clip length in lenght, and 0 otherwise.
		shape = StoryPicker.getInstance().ReadStory("m3car", 0, 0,"native"); 
		
		Debug.Log ("current shape==="+shape.getCurrentShape());
		
		lenght = 0;
		if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
			lenght = clipsDictionary [(shape.getCurrentShape () as Dialogue).getVoiceOver()];
		}
		
		job jobTemp = new job (shape, shape.getCurrentShape ().GetTime (), new job.ReadNextShape (readNextShapeFromJob), true,lenght
		                       ,clipsDictionary);
		jobTemp.setReadNextShape (new job.ReadNextShape (readNextShapeFromJob));
		StartGame.instance.jobsList.Add (jobTemp);
	}
	/// <summary>
	/// Same reset and story start as OnEnable. It does not credit totalPrizeMoney, and it neither
	/// loads, plays nor sets the volume of the background loop.
	/// </summary>
	public void OnEnableCustom()
	{
		pauseGameobj.SetActive (false);
		settingGameobj.SetActive (false);
		gameOverobj.SetActive (false);
		gameWinobj.SetActive (false);
		startMissions.instance.isPauseClicked = false;
		startMissions.instance.isSettingClicked = false;
		startMissions.isPauseEnable = false;
		isCarMissionComplete = false;
		Instance = this;
		carNCharBG.transform.position = carDest.transform.position;
		for (int i = 0; i < mellerexExpressions.Length; i++) {
			mellerexExpressions [i].transform.localScale = Vector3.one;
		}

		
		
		isReceiveCharacterTransitionPolice = false;
		isReceiveCharacterTransitionChiku = false;
		isReceiveCharacterTransitionChakka = false;
		
		
		Chiku.SetActive (false);
		
		
		for (int i = 0; i < policeExpressions.Length; i++) {
			policeExpressions [i].SetActive (false);
		}
		for (int i = 0; i < chakkaExpressions.Length; i++) {
			chakkaExpressions [i].SetActive (false);
		}
		fromReadAfterFader = false;	
		
		reset = false;
		
		clipsDictionary = new Dictionary<string, float>();
		clipsDictionary.Clear ();

		for (int i = 0; i < clips.Length; i++) {
			clipsDictionary.Add(clips[i].name,clips[i].length);
		}
		
		for (int i = 0; i < optionContainer.transform.childCount; i++) {
			Destroy (optionContainer.transform.GetChild (i).gameObject);
		}
		
		mellerexBubblesDictonary = new Dictionary<int, GameObject>();
		mellerexBubblesDictonary.Clear ();
		for (int i = 0; i < mellerexBubbles.Length; i++) {
			mellerexBubblesDictonary.Add(i,mellerexBubbles[i]);
		}
		
		mellerexExp = new Dictionary<string, GameObject>();
		mellerexExp.Clear ();
		for (int i = 0; i < mellerexExpressions.Length; i++) {
			mellerexExp.Add(mellerexExpressions[i].name.ToLower(),mellerexExpressions[i]);
		}
		
		//--------------------------------chakravarty-----------------------------------
		
		chikuBubblesDictonary = new Dictionary<int, GameObject>();
		chikuBubblesDictonary.Clear ();
		for (int i = 0; i < chikuBubbles.Length; i++) {
			chikuBubblesDictonary.Add(i,chikuBubbles[i]);
		}
		
		chikuExp = new Dictionary<string, GameObject>();
		chikuExp.Clear ();
		for (int i = 0; i < chikuExpressions.Length; i++) {
			chikuExp.Add(chikuExpressions[i].name.ToLower(),chikuExpressions[i]);
		}
		
		
		
		//---------------------------------------------------------------------------------
		
		//--------------------------------jinni-------------------------------------------
		
		phoneBubblesDictonary = new Dictionary<int, GameObject>();
		phoneBubblesDictonary.Clear ();
		for (int i = 0; i < phoneBubbles.Length; i++) {
			phoneBubblesDictonary.Add(i,phoneBubbles[i]);
		}			
		
		
		
		//---------------------------------------------------------------------------------
		
		//--------------------------------police-----------------------------------------
		
		policeBubblesDictonary = new Dictionary<int, GameObject>();
		policeBubblesDictonary.Clear ();
		for (int i = 0; i < policeBubbles.Length; i++) {
			policeBubblesDictonary.Add(i,policeBubbles[i]);
		}
		
		policeExp = new Dictionary<string, GameObject>();
		policeExp.Clear ();
		for (int i = 0; i < policeExpressions.Length; i++) {
			policeExp.Add(policeExpressions[i].name.ToLower(),policeExpressions[i]);
		}
		
		//---------------------------------------------------------------------------------
		chakkaBubblesDictonary = new Dictionary<int, GameObject>();
		chakkaBubblesDictonary.Clear ();
		for (int i = 0; i < chakkaBubbles.Length; i++) {
			chakkaBubblesDictonary.Add(i,chakkaBubbles[i]);
		}
		
		chakkaExp = new Dictionary<string, GameObject>();
		chakkaExp.Clear ();
		for (int i = 0; i < chakkaExpressions.Length; i++) {
			chakkaExp.Add(chakkaExpressions[i].name.ToLower(),chakkaExpressions[i]);
		}
		
		//---------------------------------------------------------------------------------
		
		
		
		shape = null;
		
		
		shape = StoryPicker.getInstance().ReadStory("m3car", 0, 0,"native"); 
		
		Debug.Log ("current shape==="+shape.getCurrentShape());
		
		lenght = 0;
		if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
			lenght = clipsDictionary [(shape.getCurrentShape () as Dialogue).getVoiceOver()];
		}
		
		job jobTemp = new job (shape, shape.getCurrentShape ().GetTime (), new job.ReadNextShape (readNextShapeFromJob), true,lenght
		                       ,clipsDictionary);
		jobTemp.setReadNextShape (new job.ReadNextShape (readNextShapeFromJob));
		StartGame.instance.jobsList.Add (jobTemp);
		
	}
	/// <summary>
	/// Same teardown as OnDisable, without the log line, and it can be called directly.
	/// </summary>
	public void OnDisableCustom()
	{
		
		clearChatObjects ();
		for (int i = 0; i < StartGame.instance.jobsList.Count; i++) {
			job tempJob = StartGame.instance.jobsList [i] as job;
			tempJob.DisposeJob ();
		}
		StartGame.instance.jobsList.Clear ();
		if (audioBg != null) {
			
			if (audioBg.clip != null) {
				audioBg.Stop ();
			}
		}
		if (audio != null) {
			
			if (audio.clip != null) {
				audio.Stop ();
			}
		}
	}
	//------------------------------------------Custom Methods---------------------------------------
	public void configureChat(string chatId,shapeHandler chat)
	{
		
	}
	//------------------------------------------Custom Methods---------------------------------------
	// Update is called once per frame
	void Update () {

		// Dispatch the stored shape once. This needs a job to have delivered a shape,
		// isPauseEnable to be clear and the bank screen not to be open.
		if (reset && !startMissions.isPauseEnable && !isCarMissionComplete) {
			
			// Types are compared exactly, so a subclass of any listed shape type matches none of
			// the branches.
			if(nextShape.GetType() == typeof(Decision)){
				clearChatObjects();
				isDecisionReceive = true;
				receiveDecieson(nextShape);
				Debug.Log("Decision====");
			}else if(nextShape.GetType() == typeof(GameOver)){
				GameOver();
				Debug.Log("GameOver===="+nextShape.GetText());
			}else if(nextShape.GetType() == typeof(GameWin)){
				Debug.Log("GameWin===="+nextShape.GetText());
				GameWin();
			}else if(nextShape.GetType() == typeof(Dialogue)){
				clearChatObjects();



				// The spot mapping is a comma list of "spot:expression" pairs. For example,
				// "s4:Smile,s8:Angry" gives s4Ex "Smile" and s8Ex "Angry". The "s5" key fills
				// s7Ex, which goes to the phone bubble.
				string[] spotMapping = (nextShape as Dialogue).getSpotMappingId ().Split (new char[]{ ',' });
				string s4Ex = null, s6Ex = null, s7Ex = null,s8Ex = null,s9Ex = null;


				for (int i = 0; i < spotMapping.Length; i++) {
					// With a single pair, s4Ex defaults to Mellerex_NormalGlance and is replaced
					// only when that pair is itself s4. For example, "s6:Happy" also switches the
					// Mellerex expression back to the default.
					if(spotMapping.Length==1){
						s4Ex = "Mellerex_NormalGlance";
					}
					string spots = spotMapping [i];
					string[] eachspots = spots.Split (new char[]{ ':' });
					
					switch (eachspots [0]) {
						
					case "s4":
						s4Ex = eachspots [1];
						break;
						
					case "s6":
						s6Ex = eachspots [1];
						break;
					
					case "s5":
						s7Ex = eachspots [1];
						break;
					case "s8":
						s8Ex = eachspots [1];
						break;
					case "s9":
						s9Ex = eachspots [1];
						break;
						
					}
				}
				// The spot id picks the speaker group: s4_msg Mellerex, s6_msg Chiku, s5_msg
				// phone, s8_msg police, s9_msg Chakka. An unknown or null id shows no bubble, but
				// expressions still change below.
				string spotID = (nextShape as Dialogue).getSpotId ();


				if(spotID != null)
					if(spotID.Equals("s4_msg")){
						recieveMellerex ((nextShape as Dialogue).GetText (),s4Ex,
						               spotID,(nextShape as Dialogue).getTypeOfDialog(),(nextShape as Dialogue).getVoiceOver());
					}else if(spotID.Equals("s6_msg")){
						recieveChiku (nextShape.GetText (),s6Ex, spotID,(nextShape as Dialogue).getTypeOfDialog(),(nextShape as Dialogue).getVoiceOver());
					}else if(spotID.Equals("s5_msg")){
						recievePhoneMsg (nextShape.GetText (),s7Ex, spotID,(nextShape as Dialogue).getTypeOfDialog(),(nextShape as Dialogue).getVoiceOver());
					}else if(spotID.Equals("s8_msg")){
						recievePolice (nextShape.GetText (),s8Ex, spotID,(nextShape as Dialogue).getTypeOfDialog(),(nextShape as Dialogue).getVoiceOver());
					}
					else if(spotID.Equals("s9_msg")){
						recieveChakka (nextShape.GetText (),s9Ex, spotID,(nextShape as Dialogue).getTypeOfDialog(),(nextShape as Dialogue).getVoiceOver());
					}
				
				// Only the four character groups that have expression objects are updated. A null
				// entry leaves that group's current expression showing.
				changeExpressions (s4Ex, s6Ex, s8Ex, s9Ex);
				
			}else if (nextShape.GetType () == typeof(Timer)) {
				
			}else if (nextShape.GetType () == typeof(PrizeDeductor)) {
				Debug.Log ("PrizeDeductor===="+nextShape.GetText ());
				receivePrizeDeductor (((PrizeDeductor)nextShape).getPrize());
			}else if (nextShape.GetType () == typeof(CharacterTransition)) {
				Debug.Log ("CharacterTransition===="+nextShape.GetText ());
				receiveCharacterTransition(((CharacterTransition)nextShape).getCharId(),((CharacterTransition)nextShape).getDestSpot());
			}else if (nextShape.GetType () == typeof(PropsChanger)) {
				Debug.Log("PropsChanger===="+nextShape.GetText ());
			}else if (nextShape.GetType () == typeof(SoundEffect)) {
				recieveSoundSfx(((SoundEffect)nextShape).getFileName(),((SoundEffect)nextShape).getAction(),((SoundEffect)nextShape).isInLoop());
				Debug.Log ("SoundEffect===="+nextShape.GetText ());
			}else if (nextShape.GetType () == typeof(RectSceneChanger)) {
				Debug.Log("rectscenechagaer===="+nextShape.GetText ());
				receiveScenChanger(nextShape.GetText());
			}else if (nextShape.GetType () == typeof(RectGift)) {
				Debug.Log("RectGift====");
				receivegift(nextShape);
			}else if (nextShape.GetType () == typeof(ClearSpot)) {
				Debug.Log("Characterspot====");
				recieveclearSpot(((ClearSpot)nextShape).getSpotMapping ());
			}else if (nextShape.GetType () == typeof(BgSelector)) {
				Debug.Log("BgSelector====");
				receiveBgSelector(((BgSelector)nextShape).getBgName(),((BgSelector)nextShape).getSpotMapping (),((BgSelector)nextShape).isReset());
			}else if (nextShape.GetType () == typeof(RectConditionalChooser)) {
				Debug.Log("RectConditionalChooser====");
				receiveConditional();
			}
			// Cleared after any branch, including types with no branch, so an unhandled shape is
			// dropped until a job delivers another.
			reset = false;
	}
		
	// Each frame, Lerp with t = step / remaining distance moves the panel a fixed step. Police
	// uses 10*0.8 = 8 units, so at 100 units away t is 0.08 and the panel moves 8. Once closer
	// than 8, t exceeds 1 and Lerp clamps it, so the panel lands on the target and stays there
	// while the flag is set.
	if (isReceiveCharacterTransitionPolice) {
		
		journeyLength = Vector3.Distance (carNCharBG.transform.localPosition , destTranssform2_Panel.localPosition);
		float distCovered = 10 * 0.8f;
		float fracJourney = distCovered / journeyLength;

		carNCharBG.transform.localPosition = Vector3.Lerp (carNCharBG.transform.localPosition , destTranssform2_Panel.localPosition, fracJourney);
	}
	// Chakka heads for the same panel as police, at 4*0.8 = 3.2 units per frame.
	if (isReceiveCharacterTransitionChakka) {
		
		journeyLength = Vector3.Distance (carNCharBG.transform.localPosition , destTranssform2_Panel.localPosition);
		float distCovered = 4 * 0.8f;
		float fracJourney = distCovered / journeyLength;

		carNCharBG.transform.localPosition = Vector3.Lerp (carNCharBG.transform.localPosition , destTranssform2_Panel.localPosition, fracJourney);
		
	}
	// Chiku heads for the other panel, destTranssform1_Panel, also at 3.2 units per frame.
	if (isReceiveCharacterTransitionChiku) {
		
		journeyLength = Vector3.Distance (carNCharBG.transform.localPosition , destTranssform1_Panel.localPosition);
		float distCovered = 4 * 0.8f;
		float fracJourney = distCovered / journeyLength;
		carNCharBG.transform.localPosition = Vector3.Lerp (carNCharBG.transform.localPosition , destTranssform1_Panel.localPosition, fracJourney);
	}
	// Both flags can be set at once, in which case their 10-unit steps cancel out within that
	// frame.
	if (isDecisionReceive) {
		panOut();
	}
	if (isDecisionSelected) {
		panIn();
	}
}
/// <summary>
/// Vector2.Lerp clamps t to 1, so each frame shifts both offsets by exactly (0, 10) until
/// anchoredPosition.y passes 250. Starting from 0, that takes 26 frames and ends at 260.
/// </summary>
public void panOut(){
	if (Bg.anchoredPosition.y > 250) {
		isDecisionReceive = false;
	} else {
		Bg.offsetMin = Vector2.Lerp (Bg.offsetMin,Bg.offsetMin + new Vector2 (0, 10), 10);
		Bg.offsetMax = Vector2.Lerp (Bg.offsetMax,Bg.offsetMax + new Vector2 (0, 10), 10);
	}
}
/// <summary>
/// Mirror of panOut, moving 10 units down per frame until anchoredPosition.y is below 0. Starting
/// from 260, it ends at -10.
/// </summary>
public void panIn(){
	if (Bg.anchoredPosition.y < 0) {
		isDecisionSelected = false;
	} else {
		Bg.offsetMin = Vector2.Lerp (Bg.offsetMin,Bg.offsetMin + new Vector2 (0, -10), 10);
		Bg.offsetMax = Vector2.Lerp (Bg.offsetMax,Bg.offsetMax + new Vector2 (0, -10), 10);
	}
}
/// <summary>
/// Hides every bubble in all five groups. It indexes the dictionaries built by the enable paths,
/// whose keys run from 0 to Length-1 of each array.
/// </summary>
public void clearChatObjects()
{
	for (int iterator = 0; iterator < mellerexBubbles.Length; iterator++) {
		mellerexBubblesDictonary[iterator].SetActive(false);
	}
	for (int iterator = 0; iterator < chikuBubbles.Length; iterator++) {
		chikuBubblesDictonary[iterator].SetActive(false);
	}
	for (int iterator = 0; iterator < policeBubbles.Length; iterator++) {
		policeBubblesDictonary[iterator].SetActive(false);
	}
	for (int iterator = 0; iterator < chakkaBubbles.Length; iterator++) {
		chakkaBubblesDictonary[iterator].SetActive(false);
	}

	for (int iterator = 0; iterator < phoneBubbles.Length; iterator++) {
		phoneBubblesDictonary[iterator].SetActive(false);
	}

}
	/// <summary>
	/// Store the option index that setnextShpeFromDecieson reads from the current Decision's node
	/// list.
	/// </summary>
	public void setSelectedOption(int option)
	{
		selectedIndex = option;

	}
	public void setSelectedText(string text)
	{
		selectedText = text;
		
	}

	/// <summary>
	/// Order matters: the pan back starts, then the branch is followed while nextShape is still the
	/// Decision, and only then is the option panel hidden and its buttons destroyed.
	/// </summary>
	public void send()
	{
		isDecisionSelected = true;
		setnextShpeFromDecieson ();
		optionRect.SetActive (false);

		removePrevDecisions ();
	}

	/// <summary>
	/// Follows the chosen node's out connector to the shape with the connected in-connector id and
	/// makes it current with no parent. A one-entry RectSceneShape reached from a Decision is
	/// queued with the connector's own GetTime delay and returns early. Every other case queues a
	/// job with delay 0. If no shape has that id, the handler's current shape is left as it was.
	/// </summary>
	public void setnextShpeFromDecieson()
	{

		Decision decision = nextShape as Decision;

		System.Collections.ArrayList nodes = decision.GetDecisionNodes(); 

		DecisionNode dn = (DecisionNode)nodes[selectedIndex];

		int inid = dn.GetOutConnector().GetConnectedInConnectorID();

		prevshape = nextShape;

		nextShape = findShape(inid);
		if(nextShape != null)
		{
			if(nextShape.GetType() == typeof(RectSceneShape))
			{
				int referredscenesize = ((RectSceneShape)nextShape).size();
				if( referredscenesize == 1)
				{
					shape.setCurrentShape(nextShape);
					shape.setParentShape(null);
					if (prevshape.GetType () == typeof(Decision)) {
						job.ReadNextShape sceneReadNext = new job.ReadNextShape (readNextShapeFromJob);
						job sceneJob = new job (shape, dn.GetOutConnector ().GetTime (), sceneReadNext, true, lenght
						                        , clipsDictionary);
						StartGame.instance.jobsList.Add(sceneJob);
						return;
					}
				}
				else
				{
					shape.setCurrentShape(nextShape);
					shape.setParentShape(null);
				}
			}
			else
			{
				shape.setCurrentShape(nextShape);
				shape.setParentShape(null);
			}
		}
		// For a Dialogue the job gets its clip length from clipsDictionary. Other shapes reuse the
		// last lenght value.
		if(shape.getCurrentShape().GetType() == typeof(Dialogue))
		{
			lenght = clipsDictionary [(shape.getCurrentShape () as Dialogue).getVoiceOver()];
		}
		job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);
		job nextJob = new job(shape,0,readNext,true,lenght,clipsDictionary);
		StartGame.instance.jobsList.Add(nextJob);
	}
	public void setnextShpeFromSceneChanger()
	{
		// The scene changer is followed only after a 3-second delay. Invoke calls
		// scenechangerLoading by its name as a string, so renaming that method stops this call
		// from reaching it.
		Invoke ("scenechangerLoading", 3f);
	}
	/// <summary>
	/// Acts only when the stored shape is a RectSceneChanger, whose out connector it follows, or a
	/// RectConditionalChooser, which it hands to receiveConditional; any other type is ignored.
	/// Unlike the decision path, the job here waits the new shape's own GetTime.
	/// </summary>
	public void scenechangerLoading()
	{

		if (nextShape.GetType () == typeof(RectSceneChanger)) {
			RectSceneChanger scenechanger = nextShape as RectSceneChanger;

			int inid = scenechanger.getOutConnector().GetConnectedInConnectorID();
			
			nextShape = findShape(inid);
			if(nextShape != null)
			{
				
				shape.setCurrentShape(nextShape);
				shape.setParentShape(null);
				
			}

			if(shape.getCurrentShape().GetType() == typeof(Dialogue))
			{
				lenght = clipsDictionary [(shape.getCurrentShape () as Dialogue).getVoiceOver()];
			}
			job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);
			job nextJob = new job(shape,shape.getCurrentShape().GetTime(),readNext,true,lenght,clipsDictionary);
			StartGame.instance.jobsList.Add(nextJob);
		}else if(nextShape.GetType () == typeof(RectConditionalChooser)){
			Debug.Log("in side RectConditionalChooser");
			receiveConditional();
		}
	}
	public void removePrevDecisions()
	{
		// Destroy is deferred here as in the enable paths, so the loop sees a fixed childCount.
		for (int i = 0; i < optionContainer.transform.childCount; i++) {
			Destroy(optionContainer.transform.GetChild(i).gameObject);
		}
	}


	/// <summary>
	/// Linear search of the current story's scene list for the first element with a matching id. It
	/// returns null when none matches, and the callers then keep the current shape.
	/// </summary>
	public APShapeElement findShape(int id)
	{
		
		System.Collections.ArrayList scenes = shape.getSubstories().GetScenes();
		for(int i=0;i<scenes.Count;i++)
		{
			APShapeElement element = scenes[i] as APShapeElement;
			if(element.GetId() == id)
			{
				return element;
			}
		}
		return null;
	}



	/// <summary>
	/// Parses the prize as an int, so non-numeric text throws FormatException. It subtracts the
	/// prize from both the global currency and this scene's totalPrizeMoney and stores the new
	/// currency under "rmsAmount". For example, currency 3400 and prize 500 give 2900, while
	/// totalPrizeMoney drops from 1400 to 900.
	/// </summary>
	public void receivePrizeDeductor(string prize)
	{
		Debug.Log("StartGame.totalCurrency ==="+StartGame.totalCurrency);
		int receivePrize = int.Parse(prize);

		// Achievements fire only on the first deductor after an arrival: exactly 500 after the
		// police, or exactly 100 after Chakka. The flag is cleared either way.
		if (policeTransition) {
			if(receivePrize.Equals(500)){
				PlayGameServices.instance.UnlockAchievement(PlayGameServices.instance.traffic_police_love_sumdi);
			}
			policeTransition = false;
		}
		if (chakkaTransition) {
			if(receivePrize.Equals(100)){
				PlayGameServices.instance.UnlockAchievement(PlayGameServices.instance.take_blessings);
			}
			chakkaTransition = false;
		}


		StartGame.totalCurrency -= receivePrize;
		totalPrizeMoney -= receivePrize;
		PlayerPrefs.SetInt ("rmsAmount", StartGame.totalCurrency);


		Debug.Log("StartGame.totalCurrency ==="+receivePrize);
		Debug.Log("StartGame.totalCurrency ==="+StartGame.totalCurrency);
	}
	/// <summary>
	/// Records the failure under "m3failcount", saves, shows an ad and logs the loss event. It then
	/// takes back what is left of the prize money, so the currency returns to its value before
	/// OnEnable: C + 1400 - 500 - 900 = C.
	/// </summary>
	public void GameOver()
	{
		PlayerPrefs.SetInt("m3failcount",1);
		PlayerPrefs.Save();
		HeyzapController.instance.ShowIntertialAds();
		flurryAdapter.Instance.eventFlurry("Level 3-2 loss");
		
		StartGame.totalCurrency -= totalPrizeMoney;
		
		gameOverobj.SetActive(true);
	}
	
	/// <summary>
	/// Unlike GameOver, a win keeps the remaining prize money in the currency. It only shows an ad,
	/// logs the win event and opens the panel.
	/// </summary>
	public void GameWin()
	{
		HeyzapController.instance.ShowIntertialAds();
		flurryAdapter.Instance.eventFlurry("Level 3-2 win");
		
		gameWinobj.SetActive(true);
	}
	/// <summary>
	/// LoadLevel replaces the scene, which disables this component and runs its OnDisable teardown.
	/// </summary>
	public void clickContinueGamewin()
	{
		
		Application.LoadLevel ("mingameScene");
		
	}
	public void receiveBgSelector(string bgname,string spot,bool isreset)
	{

	}
	/// <summary>
	/// Parses the chooser's prize as a threshold, shows it on the in-app purchase panel and
	/// branches on it. Currency below the threshold takes out connector 0, otherwise connector 1.
	/// For example, with threshold 1000, currency 900 takes connector 0 and currency 1000 takes
	/// connector 1. A connector id of -1 means unconnected, and the current shape is then kept. A
	/// job with zero delay and zero length is queued in every case.
	/// </summary>
	public void receiveConditional()
	{
	
		string prize = ((RectConditionalChooser)nextShape).getPrize ();
		conditionlValue = int.Parse (prize);

		Debug.Log ("conditionlValue ==" + conditionlValue);

		// The text sits at child 1 of child 1 of StartGame.instance.objInappPurchase, so this
		// lookup depends on that hierarchy staying as it is.
		StartGame.instance.objInappPurchase.transform.GetChild (1).GetChild (1).GetComponent<Text> ().text = conditionlValue+"" ;
		int value = int.Parse (prize);
		OutConnector[] outConnectors = ((RectConditionalChooser)nextShape).getAllOutConnections();


		if (StartGame.totalCurrency < value) {
			if (outConnectors[0].GetConnectedInConnectorID () != -1) {
				APShapeElement tempShape = findShape(outConnectors[0].GetConnectedInConnectorID ());
				if(tempShape != null)
				{
					shape.setCurrentShape(tempShape);
					shape.setParentShape(null);
				}
			}
		} else {
			if (outConnectors[1].GetConnectedInConnectorID () != -1) {
				APShapeElement tempShape = findShape(outConnectors[1].GetConnectedInConnectorID ());
				if(tempShape != null)
				{
					shape.setCurrentShape(tempShape);
					shape.setParentShape(null);
				}
			}
		}

		job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);
		job compeleteSceneJob = new job(shape,0,readNext,true,0,clipsDictionary);
		StartGame.instance.jobsList.Add(compeleteSceneJob);

	}
	public void receiveCharacterTransition(string name,string destvalue)
	{
		clearChatObjects ();
		// The character names are matched exactly by case. Each arrival flips every Mellerex
		// expression horizontally by negating x scale. OnEnable resets the scale to one, so the
		// flips count only within this run.
		if(name.Equals("Police")){
			// Police and Chakka show their first expression and move toward destTranssform2_Panel.
			// Chiku hides both groups and moves toward destTranssform1_Panel. Setting one movement
			// flag clears the other two, so only one Lerp runs in Update.
			isReceiveCharacterTransitionPolice = true;
			isReceiveCharacterTransitionChiku = false;
			isReceiveCharacterTransitionChakka = false;

			policeExpressions[0].SetActive(true);

			for (int i = 0; i < mellerexExpressions.Length; i++) {
				mellerexExpressions [i].transform.localScale = new Vector3 (mellerexExpressions [i].transform.localScale.x * -1f, mellerexExpressions [i].transform.localScale.y * 1f, mellerexExpressions [i].transform.localScale.z * 1f);
			}
			// Lets the next PrizeDeductor check for the police achievement.
			policeTransition = true;
			chakkaTransition = false;
		}
		if(name.Equals("Chiku")){
			isReceiveCharacterTransitionChiku = true;
			isReceiveCharacterTransitionPolice = false;
			isReceiveCharacterTransitionChakka = false;
			for (int i = 0; i < policeExpressions.Length; i++) {
				policeExpressions [i].SetActive (false);
			}
			for (int i = 0; i < chakkaExpressions.Length; i++) {
				chakkaExpressions [i].SetActive (false);
			}

			for (int i = 0; i < mellerexExpressions.Length; i++) {
				mellerexExpressions [i].transform.localScale = new Vector3 (mellerexExpressions [i].transform.localScale.x * -1f, mellerexExpressions [i].transform.localScale.y * 1f, mellerexExpressions [i].transform.localScale.z * 1f);
			}
		}
		if(name.Equals("Chakka")){
			isReceiveCharacterTransitionChakka = true;
			isReceiveCharacterTransitionChiku = false;
			isReceiveCharacterTransitionPolice = false;

			chakkaExpressions[0].SetActive(true);

			for (int i = 0; i < mellerexExpressions.Length; i++) {
				mellerexExpressions [i].transform.localScale = new Vector3 (mellerexExpressions [i].transform.localScale.x * -1f, mellerexExpressions [i].transform.localScale.y * 1f, mellerexExpressions [i].transform.localScale.z * 1f);
			}

			policeTransition = false;
			chakkaTransition = true;
			
		}
	}
	/// <summary>
	/// Only "spot1" is handled. The while loop finishes inside one call, so Mellerex jumps to about
	/// x = -540 in a single frame rather than sliding; from x = 0 that is roughly 5400 steps of
	/// 0.1. The object is destroyed only when x ends strictly below -540.
	/// </summary>
	public void recieveclearSpot(string spotID)
	{
		if (spotID.Equals("spot1")) {
			Vector3 currPos = mellerex.transform.localPosition;
			while(currPos.x > -540){
				currPos.x -= 0.1f;
				mellerex.transform.localPosition = currPos;
			}
			if(currPos.x < -540){
				mellerex.SetActive (false);
				DestroyImmediate(mellerex);
			}

		}
		Debug.Log("width ==="+Screen.width);
	}
	public void recieveSoundSfx(string filename, int action,bool isInloop)
	{
	}
	/// <summary>
	/// Builds one header row per text entry. The icons and prizes arrays are indexed in step with
	/// texts, so each needs at least as many entries. Child 0 takes the icon sprite loaded from
	/// Resources under "Images/", child 1 the text and child 2 the prize.
	/// </summary>
	public void receivegift(APShapeElement nextshape)
	{
		giftObj.SetActive (true);
		RectGift gift = (RectGift)nextshape;
		string[] icons = gift.getIcons();
		string[] money = gift.getPrizes();
		string[] texts = gift.getTexts();
		for (int i = 0; i < texts.Length; i++) {
			GameObject gobj = Instantiate(giftBoxheader);
			gobj.SetActive(true);
			gobj.transform.GetChild(1).GetComponent<Text>().text = texts[i];
			gobj.transform.GetChild(2).GetComponent<Text>().text = money[i];
			Sprite sp = Resources.Load<Sprite>("Images/"+icons[i]);
			
			gobj.transform.GetChild(0).GetComponent<Image>().sprite = sp;

			// Reparenting through transform.parent keeps the world scale, so the local scale is
			// set back to one afterwards.
			gobj.transform.parent = giftBox.transform;
			gobj.transform.localScale = Vector3.one;
		}

	}

	/// <summary>
	/// "Bank" opens the in-app panel and sets isCarMissionComplete, which stops Update from
	/// dispatching until clickedInappBack clears it. Any other text is passed to FaderHandler.
	/// </summary>
	public void receiveScenChanger(string text)
	{
		if(text.Equals("Bank")){
			inappObj.SetActive(true);
			isCarMissionComplete = true;
		}else{
			FaderHandler.instance.receiveScenChanger(text);
		}
	}
	/// <summary>
	/// Instantiates one copy of OptionObj[0] per decision node under optionContainer. Each button's
	/// options component gets the node text and an index that follows GetDecisionNodes order, the
	/// same list setnextShpeFromDecieson indexes.
	/// </summary>
	public void receiveDecieson(APShapeElement nexshape){
		
		Decision decision = nexshape as Decision;
		System.Collections.ArrayList nodes = decision.GetDecisionNodes ();

		decisionObjects = new GameObject[nodes.Count * 2];
		optionRect.SetActive (true);
		int i = 0;
		foreach (DecisionNode dn  in nodes) {
			
			string text =  dn.GetText()  ;
			GameObject gobj = Instantiate (OptionObj [0]);
			gobj.SetActive (true);
			gobj.transform.parent = optionContainer.transform;
			gobj.transform.localScale = Vector3.one;
			gobj.transform.GetChild (0).GetComponent<Text> ().text = text;
			gobj.transform.GetComponent<options> ().setText (text);
			gobj.transform.GetComponent<options> ().setIndex (i++);
		}
	}


	void screenPaning()
	{
	}


	/// <summary>
	/// Waits 0.02 seconds before reading the option panel's rect height, then moves the panel to
	/// (0, height). For example, a 300-unit panel goes to (0, 300).
	/// </summary>
	IEnumerator SetOption(){
		yield return new WaitForSeconds (0.02f);
		float optionRectHeight = optionRect.GetComponent<RectTransform> ().rect.height;
		optionRect.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, optionRectHeight);
	}
	/// <summary>
	/// Drops the last four characters of the voice-over name before loading
	/// "sounds/m3car/&lt;name&gt;" from Resources, so "line1.wav" becomes "line1". When no clip
	/// loads, the bubble still shows without sound. The dialogue type picks the bubble, and its
	/// Text sits at child path 0, 1, 0.
	/// </summary>
	public void recieveMellerex(string str, string spotmapping,string spotid,int type,string voiceover){
		if(voiceover != null)
		voiceover = voiceover.Substring (0, voiceover.Length - 4);
		audio.clip = Resources.Load<AudioClip> ("sounds/m3car/"+voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}

		mellerexBubblesDictonary [type].SetActive (true);
		
		mellerexBubblesDictonary [type].transform.GetChild(0).GetChild(1).GetChild(0)	.GetComponent<Text> ().text = str;
		
	}
	/// <summary>
	/// Same path as recieveMellerex, but it first activates the Chiku object, which the enable
	/// paths hide.
	/// </summary>
	public void recieveChiku(string str, string spotmapping,string spotid,int type,string voiceover){

		if (!Chiku.activeSelf) {
			Chiku.SetActive(true);
		}
		if(voiceover != null)
		voiceover = voiceover.Substring (0, voiceover.Length - 4);
		audio.clip = Resources.Load<AudioClip> ("sounds/m3car/"+voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}

		chikuBubblesDictonary [type].SetActive (true);
		
		chikuBubblesDictonary [type].transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text> ().text = str;
		
	}
	/// <summary>
	/// Police bubbles follow the same voice-over and text path. Police expressions are switched
	/// separately, by CharacterTransition and changeExpressions.
	/// </summary>
	public void recievePolice(string str , string spotmapping,string spotid,int type,string voiceover){
		
		if(voiceover != null)
		voiceover = voiceover.Substring (0, voiceover.Length - 4);
		audio.clip = Resources.Load<AudioClip> ("sounds/m3car/"+voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}

		policeBubblesDictonary [type].SetActive (true);
		
		policeBubblesDictonary [type].transform.GetChild(0).GetChild(1).GetChild(0)	.GetComponent<Text> ().text = str;
	}
	/// <summary>
	/// Chakka bubbles follow the same path. Their expressions first appear through a Chakka
	/// CharacterTransition.
	/// </summary>
	public void recieveChakka(string str, string spotmapping,string spotid,int type,string voiceover){
		
		if(voiceover != null)
		voiceover = voiceover.Substring (0, voiceover.Length - 4);
		audio.clip = Resources.Load<AudioClip> ("sounds/m3car/"+voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}

		chakkaBubblesDictonary [type].SetActive (true);
		
		
		chakkaBubblesDictonary [type].transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text> ().text = str;
		
	}
	/// <summary>
	/// Phone bubbles use the same path, and no expression group exists for them.
	/// </summary>
	public void recievePhoneMsg(string str, string spotmapping,string spotid,int type,string voiceover){
		if(voiceover != null)
		voiceover = voiceover.Substring (0, voiceover.Length - 4);
		audio.clip = Resources.Load<AudioClip> ("sounds/m3car/"+voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}
		
		phoneBubblesDictonary [type].SetActive (true);
		
	phoneBubblesDictonary [type].transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text> ().text = str;
		
	}
	/// <summary>
	/// For each non-empty name, the method hides that group's objects, then shows the one whose
	/// lowercased name matches. A name not in the group throws KeyNotFoundException after the group
	/// is already hidden. A null or empty name leaves the group as it was.
	/// </summary>
	public void changeExpressions(string mellerexEx = "",string chikuEx = "",string policeEx = "",string chakkaEx = ""){
		if(!string.IsNullOrEmpty(mellerexEx)){
			mellerexEx = mellerexEx.ToLower();
			for(int iterator = 0;iterator < mellerexExpressions.Length;iterator++){
				mellerexExpressions[iterator].SetActive(false);
			}
			mellerexExp[mellerexEx].SetActive(true);
		}
		if(!string.IsNullOrEmpty(chikuEx)){
			chikuEx = chikuEx.ToLower();
			for(int iterator = 0;iterator < chikuExpressions.Length;iterator++){
				chikuExpressions[iterator].SetActive(false);
			}
			chikuExp[chikuEx].SetActive(true);
		}
		if(!string.IsNullOrEmpty(policeEx)){
			policeEx = policeEx.ToLower();
			for(int iterator = 0;iterator < policeExpressions.Length;iterator++){
				policeExpressions[iterator].SetActive(false);
			}
			policeExp[policeEx].SetActive(true);
		}
		if(!string.IsNullOrEmpty(chakkaEx)){
			chakkaEx = chakkaEx.ToLower();
			for(int iterator = 0;iterator < chakkaExpressions.Length;iterator++){
				chakkaExpressions[iterator].SetActive(false);
			}
			chakkaExp[chakkaEx].SetActive(true);
		}
	}
	private void SetScrollRect()
	{
	}
	/// <summary>
	/// Callback given to every job this class creates. A shape delivered while paused is still
	/// stored in nextShape, but reset is cleared, so Update does not dispatch it.
	/// </summary>
	public void readNextShapeFromJob(shapeHandler chat)
	{
		
		nextShape = chat.getCurrentShape();
		parentShape = chat.getParentShape();
		reset = true;
		if(startMissions.isPauseEnable){
			reset = false;
		}
	}



	/// <summary>
	/// Reloads the same scene as the win screen's continue button.
	/// </summary>
	public void clickOnReplayGameOver()
	{
		
		Application.LoadLevel("mingameScene");
		
	}
	public void pauseGame()
	{

		// Pause is ignored before the first shape, during scene changes, background changes and
		// end screens. Resuming continues a paused voice-over clip and does not replay an ended one.
		if (nextShape != null && nextShape.GetType () != typeof(RectSceneChanger) && nextShape.GetType () != typeof(BgSelector) && nextShape.GetType () != typeof(GameOver) && nextShape.GetType () != typeof(GameWin)) {
			// The pause panel's own active state is the toggle. isPauseEnable is what stops Update
			// from dispatching and readNextShapeFromJob from raising reset.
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
	/// Closing the bank screen lifts the isCarMissionComplete block and follows the stored scene
	/// changer at once, without the 3-second Invoke delay.
	/// </summary>
	public void clickedInappBack()
	{
		inappObj.SetActive (false);
		isCarMissionComplete = false;
		scenechangerLoading ();
		
	}
	/// <summary>
	/// Settings open only while not paused and outside scene or background changes. Opening them
	/// also sets isPauseEnable, which halts shape dispatch, but unlike pauseGame it leaves both
	/// audio sources playing.
	/// </summary>
	public void ClickSettingIcon()
	{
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

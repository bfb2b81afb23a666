using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**
 * This class handle all the chat related
 * happenings . On recieveing subShape an UI
 * is created in the screen 
 * 
 * Usage -
 * On enable it reads the story and starts it
 * from the beginning
 * 
 * When there are some choices in the subshape,
 * an UI is created to pick an option
 * 
 * When next subshape comes , obj is formed an the 
 * chat is appended to screen
 * 
 * 
 * */

public class ChatHandler : MonoBehaviour 
{
	public const int mellerexIndex = 0;
	public const int chikuIndex = 1;

	// particle effect object reference
	public GameObject heartEffectObj;

	//texture
	public Texture atexture;

	// Gameobject reference
	public GameObject loadingGameobj;

	// game over panel reference
	public GameObject gameOverobj;

	// game win panel reference
	public GameObject gameWinobj;

	//gameObject reference
	public GameObject pauseGameobj;

	// gameObject reference
	public GameObject settingGameobj;

	// gameobject reference of backg
	public RectTransform Bg;

	// game ojbect reference for coffe table.
	public RectTransform tables;

	// Gameobject reference of a table bar
	public RectTransform tableBar;

	/* Top and bottom of Scrolllview ]
	 * 
	 * top = top of the scrollview
	 * bottom = bottom of the scrollview
	 * 
	 * */
	private float top;
	private float bottom;

	// indicate chat when the story is completed.
	public bool isChathandlerComplete;

	// Array of mellerex's chat bubbles.
	public GameObject[] mellerexBubbles;
	private Dictionary<int, GameObject> mellerexBubblesDictonary;


	// Array of chiku's chat bubbles.
	public GameObject[] chikuBubbles;
	private Dictionary<int, GameObject> chikuBubblesDictonary;


	// list of mellerex expressions.
	public GameObject[] mellerexExpressions;
	// list of chiku expressions.
	public GameObject[] chikuExpressions;
	private Dictionary<string, GameObject> mellerexExp;
	private Dictionary<string, GameObject> chikuExp;
	public bool fromReadAfterFader = false;
	/***************** getting values from Sceneselector and setting colors...********************/
	public string scene;
	public Color myColor;
	/********************************/

	public Animator anim;

	//The first spot
	public GameObject spot2;

	//The second spot
	public GameObject spot3;

	//GiftbBox Header element
	public GameObject giftBoxheader;

	//gift gameObject of the parent
	public GameObject giftObj;

	//giftbox
	public GameObject giftBox;

	//fade
	public GameObject fade;

	//sceneChanger
	public GameObject sceneChanger;

	// replica sending the node.
	public GameObject SendObj;

	// replica recieveing the node.
	public GameObject RecieveObj;

	// mellerex character
	public GameObject mellerex;

	// chiku character
	public GameObject Chiku;

	// Referce to story picker
	public StoryPicker stropick;

	// On recieving the node, it is placed in this.
	public APShapeElement nextShape;

	// Parent nodes of the next shape
	public APShapeElement parentShape;

	// Current subshape executing in the Thread
	private shapeHandler cuureshape;

	// List of Decisions
	public GameObject[] OptionObj;

	public GameObject optionRect;

	// Container for options.
	public GameObject optionContainer;

	/*
	 * Static instance which can be accessed by any of the receiving object 
	 * */
	public static ChatHandler Instance;

	//chathandler audio
	public AudioSource audio;

	// BG music
	public AudioSource audioBg;

	// sfx
	public AudioSource audioSfx;

	//all clips audio 
	public AudioClip[] clips;
	private Dictionary<string, float> clipsDictionary;

	/**
	 * All Global and local variables
	 * declared here. 
	 * 
	 * created local variables e.g reset.
	 * 
	 * */
	public shapeHandler shape;
	private float lenght;
	public bool reset = false;
	public static bool isPause = false;

	// helper variable to check if decision is present.
	private bool isDecisionReceive;

	// helper variable to check if decision is
	private bool isDecisionSelected;

	// helper variable to check decision is present
	private bool isDecisionPresent;
	private string selectedText;
	private int selectedIndex = -1;

	// track previous shape.
	APShapeElement prevshape;
	public bool isfader = false;
	public bool istrue = false;

	// decision option objects
	private GameObject[] decisionObjects;

	void Start()
	{
	}
		
	//Disable while going background
	void OnDisable()
	{
		// Every queued job is disposed before the list is cleared so none can call
		// readNextShapeFromJob after this object is disabled.
		for (int i = 0; i < StartGame.instance.jobsList.Count; i++)
		{
			job j = (job)StartGame.instance.jobsList[i];
			j.DisposeJob();
		}
		StartGame.instance.jobsList.Clear();
		if (audioBg != null && audioBg.clip != null) {
			audioBg.Stop ();
		}

		if (audio != null && audio.clip != null) {
			audio.Stop ();
		}
	}

	//Enable while back to background
	void OnEnable()
	{
		isDecisionSelected = true;
		isDecisionPresent = false;
		startMissions.isPauseEnable = false;
		pauseGameobj.SetActive(false);
		settingGameobj.SetActive(false);
		gameOverobj.SetActive(false);
		gameWinobj.SetActive(false);
		isfader = false;
		// Instance is set on every enable so receiving objects always reach the active handler.
		Instance = this;
		isChathandlerComplete = false;
		fromReadAfterFader = false;
		isPause = false;
		reset = false;
		istrue = false;
		introhandler.isSkip = false;
		UnityEngine.PlayerPrefs.SetInt("m1failcount", 0);
		UnityEngine.PlayerPrefs.Save();
		//METHOD TO PLAY THE BG MUSIC
		audioBg.clip = Resources.Load<AudioClip> ("sounds/sam.2");
		audioBg.loop = true;
		if (StartGame.music == StartGame.musicOn && audioBg.clip != null) {
			audioBg.Play ();
		}

		/********/
		clipsDictionary = new Dictionary<string, float>();
		clipsDictionary.Clear ();
		for(int i = 0 ; i < clips.Length ; i++)
			clipsDictionary.Add(clips[i].name , clips[i].length);

		/*********/
		mellerexBubblesDictonary = new Dictionary<int, GameObject>();
		mellerexBubblesDictonary.Clear();
		for(int i = 0 ; i < mellerexBubbles.Length ; i++)
			mellerexBubblesDictonary.Add(i , mellerexBubbles[i]);

		chikuBubblesDictonary = new Dictionary<int, GameObject>();
		chikuBubblesDictonary.Clear();

		for(int i = 0 ; i < chikuBubbles.Length ; i++)
			chikuBubblesDictonary.Add(i , chikuBubbles[i]);


		/**************************Expressions************************/

		mellerexExp = new Dictionary<string, GameObject>();
		mellerexExp.Clear();
		for(int i = 0 ; i < mellerexExpressions.Length; i++)
			mellerexExp.Add(mellerexExpressions[i].name.ToLower() , mellerexExpressions[i]);

		chikuExp = new Dictionary<string, GameObject>();
		chikuExp.Clear();
		for(int i = 0 ; i < chikuExpressions.Length; i++)
			chikuExp.Add(chikuExpressions[i].name.ToLower() , chikuExpressions[i]);

		/**********************************/
		// shape handler hold all information on the dialogue or decision.
		shape = StoryPicker.getInstance().ReadStory("mellerex_updated_4Restaurent",0 , 0 , "native");

		// A story whose first shape is a Dialogue must have its voice-over name among the clip
		// names in clips, or this lookup throws KeyNotFoundException and the rest of the setup
		// never runs.
		if(typeof(Dialogue) == shape.getCurrentShape().GetType()){
			lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
		}
		clearChatObjects();
		changeExpressions("Mellerex_NormalGlance" , "Chiku_Normal");
		// The first job starts with a zero length; loading() later queues a second job that
		// carries the length computed above.
		job jb = new job(shape, shape.getCurrentShape().GetTime(), new job.ReadNextShape(readNextShapeFromJob), true, 0 , clipsDictionary);
		jb.setReadNextShape(readNextShapeFromJob);
		StartGame.instance.jobsList.Add(jb);

		// job has the current shape and timer 
		// when ever a frame changes, the story picker
		// updates the timer
	}

	//Disable while going background
	public void OnDisableCustom()
	{
		for (int i = 0; i < StartGame.instance.jobsList.Count; i++)
		{
			job j = (job)StartGame.instance.jobsList[i];
			j.DisposeJob();
		}
		StartGame.instance.jobsList.Clear();
		if (audioBg.clip!= null) {
			audioBg.Stop ();
		}

		if (audio != null && audio.clip != null) {
			audio.Stop ();
		}
	}

	//Enable while back to background
	public void OnEnableCustom()
	{
		isDecisionSelected = true;
		isDecisionPresent = false;
		startMissions.isPauseEnable = false;
		pauseGameobj.SetActive(false);
		settingGameobj.SetActive(false);
		gameOverobj.SetActive(false);
		gameWinobj.SetActive(false);
		isfader = false;
		Instance = this;
		isChathandlerComplete = false;
		fromReadAfterFader = false;
		isPause = false;
		reset = false;
		istrue = false;
		introhandler.isSkip = false;
		//METHOD TO PLAY THE BG MUSIC
		audioBg.clip = Resources.Load<AudioClip> ("sounds/sam.2");
		audioBg.loop = true;
		if (StartGame.music == StartGame.musicOn && audioBg.clip != null) {
			audioBg.Play ();
		}

		/********/
		clipsDictionary = new Dictionary<string, float>();
		clipsDictionary.Clear ();
		for(int i = 0 ; i < clips.Length ; i++)
			clipsDictionary.Add(clips[i].name , clips[i].length);

		/*********/
		mellerexBubblesDictonary = new Dictionary<int, GameObject>();
		mellerexBubblesDictonary.Clear();
		for(int i = 0 ; i < mellerexBubbles.Length ; i++)
			mellerexBubblesDictonary.Add(i , mellerexBubbles[i]);

		chikuBubblesDictonary = new Dictionary<int, GameObject>();
		chikuBubblesDictonary.Clear();

		for(int i = 0 ; i < chikuBubbles.Length ; i++)
			chikuBubblesDictonary.Add(i , chikuBubbles[i]);


		/**************************Expressions************************/

		mellerexExp = new Dictionary<string, GameObject>();
		mellerexExp.Clear();
		for(int i = 0 ; i < mellerexExpressions.Length; i++)
			mellerexExp.Add(mellerexExpressions[i].name.ToLower() , mellerexExpressions[i]);

		chikuExp = new Dictionary<string, GameObject>();
		chikuExp.Clear();
		for(int i = 0 ; i < chikuExpressions.Length; i++)
			chikuExp.Add(chikuExpressions[i].name.ToLower() , chikuExpressions[i]);

		/**********************************/
		// shape handler hold all information on the dialogue or decision.
		shape = StoryPicker.getInstance().ReadStory("mellerex_updated_4Restaurent",0 , 0 , "native");

		if (typeof(Dialogue) == shape.getCurrentShape().GetType ())
		{
			lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
		}
		clearChatObjects();
		changeExpressions("Mellerex_NormalGlance" , "Chiku_Normal");
		job jb = new job (shape, shape.getCurrentShape ().GetTime (), new job.ReadNextShape (readNextShapeFromJob), true, 0, clipsDictionary);
		jb.setReadNextShape(readNextShapeFromJob);
		StartGame.instance.jobsList.Add(jb);

		// job has the current shape and timer 
		// when ever a frame changes, the story picker
		// updates the timer
	}
	// config for chat when the Option is selected in a decision
	public void configureChat(string chatId, shapeHandler chat)
	{
	}


	// when loading is over from loading panel the 
	// below settings should be called
	public void loading(){
		loadingGameobj.SetActive(false);
		job jb = new job(shape , shape.getCurrentShape().GetTime() , new job.ReadNextShape(readNextShapeFromJob) , true , lenght , clipsDictionary);
		jb.setReadNextShape(readNextShapeFromJob);
		StartGame.instance.jobsList.Add(jb);
	}

	void Update() 
	{
		// shape handle is changed when 
		// jobs returns.
		if(reset && !startMissions.isPauseEnable && !isChathandlerComplete){
			
			// A shape arriving after a scene-change fade marks isfader once, then the flag is
			// consumed.
			if (fromReadAfterFader) {
				isfader = true;
				fromReadAfterFader = false;
			}

			// Reciee the decision node when it is decision 
			// This node has different options to be placed
			// at horizontal list.
			if (typeof(Decision) == nextShape.GetType()) {
				clearChatObjects ();
				isDecisionReceive = true;
				isDecisionPresent = true;
				receiveDecieson (nextShape);
				print ("Decision====");
			}

			else if (typeof(GameOver) == nextShape.GetType()) {
				GameOver ();
				print ("GameOver====" + nextShape.GetText ());
			}

			else if (typeof(GameWin) == nextShape.GetType()) {
				GameWin ();
				print ("GameWin====" + nextShape.GetText ());
			} 
			// Receives Dialogue this can be input or output.
			// this has to be allign left or right based on replica or describe.
			// thus the paticular transform is made childof (anshuls or Chikus) positon.
			else if (typeof(Dialogue) == nextShape.GetType()) {
				clearChatObjects ();
				// The spot mapping is a comma list of "name:expression" pairs, first for mellerex
				// and second for chiku. With only one pair chiku falls back to "Chiku_Normal"; an
				// entry without a colon makes the [1] index throw.
				string[] spotMapping = ((Dialogue)nextShape).getSpotMappingId ().Split (new char[]{
					','
				});
				string mellerexSpotMapping = null;
				string chikuSpotMapping = null;

				string[] mellerexParts = null;
				string mellerexExpression = null;
				string[] chikuParts = null;
				string chikuExpression = null;

				for (int i = 0; i < spotMapping.Length; i++) {
					// Set on every pass but only has effect when the list holds a single entry,
					// since case 1 then never overwrites it.
					if(spotMapping.Length == 1) chikuExpression = "Chiku_Normal";

					switch (i) {
					case 0:
						mellerexSpotMapping = spotMapping [i];
						mellerexParts = mellerexSpotMapping.Split (new char[]{
							':'
						});
						mellerexExpression = mellerexParts [1];
						break;
					case 1:
						chikuSpotMapping = spotMapping [i];
						chikuParts = chikuSpotMapping.Split (new char[]{
							':'
						});
						chikuExpression = chikuParts [1];
						break;
					}

				}

				string spotId = ((Dialogue)nextShape).getSpotId ();
				// Only the spot ids "s4_msg" and "s5_msg" show a bubble; any other id still
				// changes expressions below but displays no text.
				if (spotId != null) {
					if (spotId.Equals ("s4_msg")) {
						recieveMellerex (((Dialogue)nextShape).GetText (), mellerexExpression, spotId, ((Dialogue)nextShape).getTypeOfDialog (), ((Dialogue)nextShape).getVoiceOver ());
					} else if (spotId.Equals ("s5_msg")) {
						recieveChiku (nextShape.GetText (), chikuExpression, spotId, ((Dialogue)nextShape).getTypeOfDialog (), ((Dialogue)nextShape).getVoiceOver ());
					}
				}
				print ("dialog====" + nextShape.GetText ());
				//changing expressions
				changeExpressions (mellerexExpression, chikuExpression);
			}

			//recieve timer node is of no use
			else if (typeof(Timer) == nextShape.GetType()) {
				
				print ("Timer====" + nextShape.GetTime ());
			}

			// prize node is not so important
			else if (typeof(PrizeDeductor) == nextShape.GetType()) {
				
				print ("PrizeDeductor====" + nextShape.GetText ());
			} 
			// character node received placing or chicking in or out of Character
			else if (typeof(CharacterTransition) == nextShape.GetType()) {
				
				print ("CharacterTransition====" + nextShape.GetText ());
			}
			// no use.
			else if (typeof(PropsChanger) == nextShape.GetType()) {
				
				print ("PropsChanger====" + nextShape.GetText ());
			} 
			// received sfx file name and action and whether sfx should loop
			else if (typeof(SoundEffect) == nextShape.GetType()) {
				recieveSoundSfx (((SoundEffect)nextShape).getFileName (), ((SoundEffect)nextShape).getAction(), ((SoundEffect)nextShape).isInLoop());
				print ("SoundEffect====" + nextShape.GetText ());
			}
			// this received in between scene changed used for loading between chats.
			else if (typeof(RectSceneChanger) == nextShape.GetType()) {
				print ("rectscenechagaer====" + nextShape.GetText ());

				receiveScenChanger (nextShape.GetText ());
			}
			// rectGift in between chats
			else if (typeof(RectGift) == nextShape.GetType()) {
				print ("RectGift====");

				receivegift (nextShape);
			}
			// character being cleared from the chats.
			else if (typeof(ClearSpot) == nextShape.GetType()) {
				print ("Characterspot====");

				recieveclearSpot (((ClearSpot)nextShape).getSpotMapping ());
			} 
			// Background image being appended as per instructios.
			else if (typeof(BgSelector) == nextShape.GetType()) {
				print ("BgSelector====");

				receiveBgSelector (((BgSelector)nextShape).getBgName (), ((BgSelector)nextShape).getSpotMapping (), ((BgSelector)nextShape).isReset ());
			}

			// Cleared last so the next finished job can set it again; while paused or complete,
			// reset stays true and the pending shape is handled once play resumes.
			reset = false;	// isReset is made false for reciving new 
		}
			
		// Below called when recieves decisin and it CHANGES
		if (isDecisionReceive) {
			// panOut and panIn run one step per frame until their limit is crossed, so the slide
			// lasts several frames.
			panOut ();
		}
		// Below called when after the decision is selected 
		if (isDecisionSelected) {
			panIn ();
		}	
	}

	// called the position of Background is 130 for eg.
	public void panOut(){
		print (Bg.anchoredPosition.y);
		// Stops once the background passes y 130; below that it keeps moving up 10 units per
		// frame. The table layers move 12 and 20 so they travel faster than the background.
		if (Bg.anchoredPosition.y > 130) {
			isDecisionReceive = false;
			return;
		}
		// Lerp clamps t to 1, so with t of 10 or 20 each call simply lands on the offset target.
		Bg.offsetMin = Vector2.Lerp(Bg.offsetMin, Bg.offsetMin + new Vector2(0, 10), 10);
		Bg.offsetMax = Vector2.Lerp(Bg.offsetMax, Bg.offsetMax + new Vector2(0, 10), 10);

		tables.offsetMin = Vector2.Lerp(tables.offsetMin, tables.offsetMin + new Vector2(0, 12), 10);
		tables.offsetMax = Vector2.Lerp(tables.offsetMax, tables.offsetMax + new Vector2(0, 12), 10);

		tableBar.offsetMin = Vector2.Lerp(tableBar.offsetMin, tableBar.offsetMin + new Vector2(0, 20), 20);
		tableBar.offsetMax = Vector2.Lerp(tableBar.offsetMax, tableBar.offsetMax + new Vector2(0, 20), 20);
	}
		
	// called after the Option has made to come down below 10
	public void panIn(){
		print (Bg.anchoredPosition.y);
		// Reverse of panOut: moves down until the background is below y 10. OnEnable sets
		// isDecisionSelected so the view settles to its resting position on start.
		if (Bg.anchoredPosition.y < 10) {
			isDecisionSelected = false;
			return;
		}
		Bg.offsetMin = Vector2.Lerp(Bg.offsetMin, Bg.offsetMin + new Vector2(0, -10), 10);
		Bg.offsetMax = Vector2.Lerp(Bg.offsetMax, Bg.offsetMax + new Vector2(0, -10), 10);

		tables.offsetMin = Vector2.Lerp(tables.offsetMin, tables.offsetMin + new Vector2(0, -12), 10);
		tables.offsetMax = Vector2.Lerp(tables.offsetMax, tables.offsetMax + new Vector2(0, -12), 10);

		tableBar.offsetMin = Vector2.Lerp(tableBar.offsetMin, tableBar.offsetMin + new Vector2(0, -20), 20);
		tableBar.offsetMax = Vector2.Lerp(tableBar.offsetMax, tableBar.offsetMax + new Vector2(0, -20), 20);
	}

	// called when any bubbles are present they each are made InActive ,
	// when a new bubble is made active.
	public void clearChatObjects(){

		// Iterates the arrays' lengths but reads the dictionaries, so both must be filled in
		// OnEnable before this is called.
		for(int i = 0 ; i < mellerexBubbles.Length ; i++)
			mellerexBubblesDictonary[i].SetActive(false);

		for(int i = 0 ; i < chikuBubbles.Length ; i++)
			chikuBubblesDictonary[i].SetActive(false);
	}

	// At decision the option (yes or no) can be selected
	public void setSelectedOption(int option){
		selectedIndex = option;
	}

	// the below function sets yes or no.
	public void setSelectedText(string text){
		selectedText = text;
	}


	// called when the selected option is made.
	// generates a new job and adds to jobs list
	// isDecisionSelected is made true to call method panIn.
	public void send() {
		// Order matters: the next shape is resolved from the current Decision before the option UI
		// is hidden and its children destroyed.
		isDecisionSelected = true;
		isDecisionPresent = false;
		setnextShpeFromDecieson ();
		optionRect.SetActive (false);
		removePrevDecisions ();
	}

	// moves the story to the shape connected to the selected option.
	public void setnextShpeFromDecieson() {
		Decision decision = (Decision)nextShape;
		ArrayList decisionNodes = decision.GetDecisionNodes ();
		// selectedIndex stays -1 until an option calls setSelectedOption, so send() must only run
		// after a pick or this index throws.
		DecisionNode selectedNode = (DecisionNode)decisionNodes [selectedIndex];

		int nextShapeId = selectedNode.GetOutConnector ().GetConnectedInConnectorID ();
		prevshape = nextShape;
		// findShape returns null for an id not in the substory's scenes; the current shape then
		// stays the Decision itself.
		nextShape = findShape (nextShapeId);

		if (nextShape != null) {
			if (typeof(RectSceneShape) == nextShape.GetType ()) {
				if (((RectSceneShape)nextShape).size () == 1) {

					shape.setCurrentShape (nextShape);
					shape.setParentShape (null);

					// A single-element scene reached straight from a Decision waits for the out
					// connector's own time before it is read; every other path queues a job with
					// zero delay below.
					if (typeof(Decision) == prevshape.GetType ()) {
						job.ReadNextShape sceneReadNext = new job.ReadNextShape (readNextShapeFromJob);
						job jb = new job (shape, selectedNode.GetOutConnector ().GetTime (), sceneReadNext, true, 0, clipsDictionary);
						StartGame.instance.jobsList.Add (jb);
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
		if(typeof(Dialogue) == shape.getCurrentShape().GetType()){
			lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
		}
		job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);
		job j = new job (shape, 0, readNext, true , 0 , clipsDictionary);
		StartGame.instance.jobsList.Add (j);

	}

	// if the object is scenechanger
	public void setnextShpeFromSceneChanger() {
		// Marks that the next shape handled in Update comes after a fade, so Update sets isfader.
		fromReadAfterFader = true;
		if (typeof(RectSceneChanger) == nextShape.GetType ()) {
			RectSceneChanger changer = (RectSceneChanger)nextShape;

			int nextShapeId = changer.getOutConnector ().GetConnectedInConnectorID ();
			nextShape = findShape(nextShapeId);
			// get the next scene from substory
			if(nextShape != null){
				shape.setCurrentShape(nextShape);
				shape.setParentShape(null);
			}
			// Reset so a non-dialogue shape does not reuse the previous voice-over length.
			lenght = 0;
			if(typeof(Dialogue) == shape.getCurrentShape().GetType()){
				lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
			}
			job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);
			job j = new job(shape , 0 , readNext , true , lenght , clipsDictionary);
			StartGame.instance.jobsList.Add(j);
			// Clearing istrue lets the next scene changer start its own fade.
			istrue = false;
		}

	}

	public void scenechangerLoading(){
	}

	// when scene is changed all the PrevDecesion option should be disapeared 
	public void removePrevDecisions() {
		// Destroy is deferred to frame end, so childCount does not shrink during this loop and
		// every child is visited.
		for (int i = 0; i < optionContainer.transform.childCount; i++) {
			Destroy (optionContainer.transform.GetChild(i).gameObject);
		}
	}

	// find the shape from substory with id
	public APShapeElement findShape(int id) {
		SubStory substory = shape.getSubstories ();
		ArrayList scenes = substory.GetScenes ();
		for (int i = 0; i < scenes.Count; i++) {
			APShapeElement element = (APShapeElement)scenes [i];
			if (element.GetId () == id) {
				return element;
			}
		}
		return null;
	}

	//GameOver
	public void GameOver() {
		// The fail count is reset to 0 in OnEnable, so it counts failures within one run of this
		// mission.
		UnityEngine.PlayerPrefs.SetInt("m1failcount" , UnityEngine.PlayerPrefs.GetInt("m1failcount") + 1);
		UnityEngine.PlayerPrefs.Save();
		HeyzapController.instance.ShowIntertialAds();
		pauseGameobj.SetActive(false);
		settingGameobj.SetActive(false);
		gameOverobj.SetActive(true);
	}

	//GameWin
	public void GameWin() {
		HeyzapController.instance.ShowIntertialAds();
		pauseGameobj.SetActive(false);
		settingGameobj.SetActive(false);
		gameWinobj.SetActive(true);
	}

	// receives the backgrond ie the l,m and n image 
	// new job is generated and new image is added to the 
	// chat canvas behid the bubbles.
	public void receiveBgSelector(string bgname , string spot , bool isreset) {
		// "room_bg" ends the chat: isChathandlerComplete makes Update ignore all later shapes.
		if (bgname.Equals ("room_bg")) {
			audioBg.Stop();
			isChathandlerComplete = true;
			startMissions.instance.ObjRoomBg.SetActive (true);
		}else if (bgname.Equals ("mock_2")) {
			job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);
			job j = new job (shape , shape.getCurrentShape().GetTime() , readNext , true , lenght , clipsDictionary);
			StartGame.instance.jobsList.Add(j);
		}
	}

	// one the bubbles are created, next bubbles are
	// animated identify the text and bubble from spot mapping
	public void recieveclearSpot(string spotID) {
		if(spotID.Equals("spot1")){
			Vector3 pos = mellerex.transform.localPosition;
			// Runs to completion in a single frame, so the character is moved off screen and
			// removed without visible motion.
			while (pos.x > -540) {
				pos.x -= 0.1f;
				mellerex.transform.localPosition = pos;
			}
			if (pos.x < -540) {
				mellerex.SetActive (false);
				DestroyImmediate (mellerex);
			}
		}
		print ("width ===" + Screen.width);
	}
		

	// called when we recieve the sfx type file
	public void recieveSoundSfx(string filename, int action, bool isInloop) {
	}

	//gifts are made active and values are collected from the spotID
	// each gift is an GameObject which should be called resource
	public void receivegift(APShapeElement nextshape) {
		giftObj.SetActive(true);

		RectGift rectGift = (RectGift)nextshape;
		string [] icons = rectGift.getIcons();
		string [] prizes = rectGift.getPrizes();
		string [] texts = rectGift.getTexts();

		// icons, prizes and texts are indexed together, so the other two arrays must be at least
		// as long as texts.
		for(int i = 0 ; i < texts.Length ; i++){
			GameObject obj = Instantiate (giftBoxheader);
			obj.SetActive (true);
			// Header template children: 0 icon image, 1 text, 2 prize.
			obj.transform.GetChild (1).GetComponent<Text> ().text = texts [i];
			obj.transform.GetChild (2).GetComponent<Text> ().text = prizes [i];

			Sprite sprite = Resources.Load <Sprite>("Images/" + icons[i]);
			obj.transform.GetChild(0).GetComponent<Image>().sprite = sprite;

			obj.transform.parent = giftBox.transform;
			obj.transform.localScale = Vector3.one;
		}
	}

	// Scene changer is ussefull for having pause in the story.
	// it has text with image of story going on child.
	public void receiveScenChanger(string text){
		// istrue guards against starting the same fade twice while the scene changer shape is
		// still current.
		if (!istrue) {
			istrue = true;
			Initiate.Fade (scene, myColor, 0.5f, atexture, text);
		}
	}

	// received decision object contains the yes or no
	// set accordingly.
	public void receiveDecieson(APShapeElement nexshape){
		Decision decision = (Decision)nexshape;
		ArrayList decisionNodes = decision.GetDecisionNodes ();
		// Each decision option is instantiated from the first OptionObj entry and gets its
		// position in the list as the index later passed back through setSelectedOption.
		decisionObjects = new GameObject[decisionNodes.Count * 2];

		optionRect.SetActive (true);

		int i = 0;
		foreach (DecisionNode d in decisionNodes) {
			string text = d.GetText ();
			GameObject obj = Instantiate (OptionObj [0]);
			obj.SetActive (true);
			obj.transform.parent = optionContainer.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.GetChild (0).GetComponent<Text> ().text = text;
			obj.GetComponent<options> ().setText (text);
			obj.GetComponent<options> ().setIndex (i++);
		}
	}
	private void screenPaning(){
	}
	IEnumerator SetOption(){
		yield return new WaitForSeconds (0.02f);
		float optionRectHeight = optionRect.GetComponent<RectTransform> ().rect.height;
		optionRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0 , optionRectHeight);
	}

	// receives mellerex object , located at left
	// retrieves text from it
	// attached bubble GameObject is plalced appropritely.
	// the audio file is loaded from the audioFilename from recource.
	public void recieveMellerex(string str , string spotmapping , string spotid ,  int type ,  string voiceover) {
		if(voiceover != null){
			// Drops the last four characters, a file extension, since Resources.Load takes paths
			// without one. A missing clip leaves audio.clip null and nothing plays.
			voiceover = voiceover.Substring (0 , voiceover.Length - 4);
		}
		audio.clip = Resources.Load<AudioClip>("sounds/" + voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}
		// The dialog type picks the bubble style and must be a valid index into mellerexBubbles.
		mellerexBubblesDictonary[type].SetActive(true);
		mellerexBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text =  str;
	}


	// same as mellerex
	public void recieveChiku(string str , string spotmapping , string spotid ,  int type ,  string voiceover) {
		if(voiceover != null){
			voiceover = voiceover.Substring (0 , voiceover.Length - 4);
		}
		audio.clip = Resources.Load<AudioClip>("sounds/" + voiceover);
		if (audio.clip != null) {
			audio.Play ();
		}
		chikuBubblesDictonary[type].SetActive(true);
		chikuBubblesDictonary[type].transform.GetChild (0).GetChild(0).GetChild(0).GetComponent<Text>().text =  str;
	}

	// expression are Enabled and disabled accordingly
	public void changeExpressions(string anshulex , string chikuEx){
		print ("mellerex express ===" + anshulex);
		print ("chiku express ===" + chikuEx);

		anshulex = anshulex.ToLower();
		chikuEx = chikuEx.ToLower();

		for(int i=0 ; i < mellerexExpressions.Length ; i++){
			mellerexExpressions[i].SetActive(false);
		}
		// All expressions are hidden first so exactly one stays visible per character.
		mellerexExp[anshulex].SetActive(true);

		for(int i=0 ; i < chikuExpressions.Length ; i++){
			chikuExpressions[i].SetActive(false);
		}
		chikuExp[chikuEx].SetActive(true);
	}

	private void SetScrollRect() {
	}


	// when the job is completed the next shape is called below
	// this enables next job to start in chat.
	// the reset is trigred to trigger the next job.
	public void readNextShapeFromJob(shapeHandler chat){
		// Called from a job; only stores the shape and raises reset so Update applies it on the
		// next frame.
		nextShape = chat.getCurrentShape();
		parentShape = chat.getParentShape();
		reset = true;
	}

	// if while reading receives scenechanger it is called after fader
	public void readAfetrFader(shapeHandler chat) {
		fromReadAfterFader = true;
		setnextShpeFromSceneChanger ();
	}

	// added to replay button in game over or game win screen
	public void clickOnReplayGameOver() {
	}

	// called when pause is clicked in left corner.
	public void pauseGame() {
		if (!startMissions.instance.isSettingClicked) {
			if (nextShape == null) {
				return;
			}
			// Pause is refused during scene changes, background switches and end screens, so the
			// pause panel cannot cover them.
			if (typeof(RectSceneChanger) != nextShape.GetType () && typeof(BgSelector) != nextShape.GetType () && typeof(GameOver) != nextShape.GetType () && typeof(GameWin) != nextShape.GetType()) {

				if (pauseGameobj.activeSelf) {
					startMissions.isPauseEnable = false;
					startMissions.instance.isPauseClicked = false;
					pauseGameobj.SetActive (false);
				} else {
					startMissions.instance.isPauseClicked = true;
					pauseGameobj.SetActive (true);
					startMissions.isPauseEnable = true;
				}
			}
		}
	}

	// this called when setting clicked
	public void ClickSettingIcon() {
		// Settings and pause exclude each other: each toggle checks the other's flag. As in
		// pauseGame, nothing happens before the first shape.
		if (!startMissions.instance.isPauseClicked && nextShape != null && typeof(RectSceneChanger) != nextShape.GetType () && typeof(BgSelector) != nextShape.GetType()) {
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

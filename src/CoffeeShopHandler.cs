/*
 * Runs the coffee-shop story scene. It loads the story graph "coffeeshop_updated8", walks it one
 * shape at a time, and turns each shape into speech bubbles, expressions, character walks, props,
 * decision options, gift choices, scene fades or game-over and win panels. Each step builds a job
 * with readNextShapeFromJob as its callback and adds it to StartGame.instance.jobsList. The
 * callback stores the shape in nextShape and sets reset, and Update then dispatches on the shape's
 * exact type. Branching shapes wait for a click or a fade, resolve their successor through
 * findShape, and queue the next job. OnEnable or OnEnableCustom must run first, because they build
 * the dictionaries the other methods index into.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class CoffeeShopHandler : MonoBehaviour
{
	/// <summary>
	/// Bought gift prop, compared by enableProps against propNameFlower (1) and propNameChocolate
	/// (2). It is 0 after enabling, set by clickedGiftBox, and static, so every instance shares it.
	/// </summary>
	public static int propName;
	public  static int propNameFlower = 1,propNameChocolate=2;

		public GameObject propsFlower,propsChocolate,propsBill;
		public Transform srcTranssform;
		public Transform destTranssform;
		/// <summary>
		/// Walk targets chosen by receiveCharacterTransition. "dest1" and "dest2" set both the
		/// waiter and the Mellerex target, while "dest3_Mellerex" sets only Mellerex's.
		/// </summary>
		public Transform destTranssform1_Waiter,destTranssform2_Waiter;
		public Transform destTranssform1_Mellerex,destTranssform2_Mellerex,destTranssform3_Mellerex;
		/// <summary>
		/// Where Mellerex stands, turned to y=180, when the mock_3_1 background is applied with its
		/// reset flag set.
		/// </summary>
		public Transform mellerexTransformWithWaiterTalk;
		public GameObject girlObject,waiterObject,MellerexObject;	
		/// <summary>
		/// Each flag turns on the per-frame walk in Update toward positionChiku, positionWaiter or
		/// positionMellerex. receiveCharacterTransition sets one and clears the others, so only one
		/// character walks at a time.
		/// </summary>
		private bool isReceiveCharacterTransitionChiku;
		private bool isReceiveCharacterTransitionWaiter;
		private bool isReceiveCharacterTransitionMellerex;
		/// <summary>
		/// Positions in a dialogue's comma-separated spot mapping that hold each character's
		/// expression. receiveBgSelector swaps chikuIndex and waiterIndex between 1 and 2.
		/// </summary>
		public int chikuIndex=1,waiterIndex=2;
		/// <summary>
		/// Option index stored by setSelectedOption and used by setnextShpeFromDecieson as a
		/// position in the decision's node list.
		/// </summary>
		private int selectedIndex=-1;

		private float journeyLength;

		public Texture atexture;

		public GameObject minigameObj,inappObj,loadingGameobj,gameOverobj,gameWinobj,pauseGameobj,settingGameobj;
		/// <summary>
		/// These three rects are shifted together by panOut and panIn, at steps of 10, 12 and 20
		/// units per frame.
		/// </summary>
		public RectTransform Bg;
		public RectTransform tables;
		public RectTransform tableBar;
		private float top,bottom;

		public ArrayList jobsCoffee;

		  public GameObject[] propsExpressions;
		  /// <summary>
		  /// Keyed by the exact GameObject name, so prop keys are case-sensitive, unlike the
		  /// expression dictionaries.
		  /// </summary>
		  private Dictionary<string,GameObject> propsExp;

		  public GameObject[] waiterBubbles;
		  /// <summary>
		  /// The bubble dictionaries map an array position to its bubble object. A dialogue's type
		  /// number selects the entry.
		  /// </summary>
		  private Dictionary<int,GameObject> waiterBubblesDictonary;

		  public GameObject[] mellerexBubbles;
		  private Dictionary<int,GameObject> mellerexBubblesDictonary;

		  public GameObject[] chikuBubbles;
		  private Dictionary<int,GameObject> chikuBubblesDictonary;


		  public GameObject[] waiterExpressions;
		  /// <summary>
		  /// The expression dictionaries are keyed by lower-cased object names, and
		  /// changeExpressions lower-cases its arguments, so lookups ignore case.
		  /// </summary>
		  private Dictionary<string,GameObject> waiterExp;

		  public GameObject[] mellerexExpressions;
		  public GameObject[] chikuExpressions;
		  private Dictionary<string,GameObject> mellerexExp;
		  private Dictionary<string,GameObject> chikuExp;
		  /// <summary>
		  /// Set when the story resumes after a scene fade. Update copies it into isfader once and
		  /// then clears it.
		  /// </summary>
		  public bool fromReadAfterFader;

		  public static bool isPause;
		  public string scene;
		  public Color myColor;

		  public Animator anim;
		  public GameObject spot2;
		  public GameObject spot3;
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
		  private shapeHandler cuureshape;
		  public GameObject[] OptionObj;
		  public GameObject optionRect;
		  public GameObject optionContainer;

		  public static CoffeeShopHandler Instance;
		  public AudioSource audio,audioBg,audioSfx;
		  public AudioClip[] clips;
		  /// <summary>
		  /// Maps each clip's name to its length in seconds. A dialogue's voice-over name is looked
		  /// up here to get the length passed to its job.
		  /// </summary>
		  Dictionary<string,float> clipsDictionary;


		  /// <summary>
		  /// Story position shared with the jobs. setCurrentShape on it decides which shape a newly
		  /// queued job works from.
		  /// </summary>
		  public shapeHandler shape;
		  float lenght;
		  /// <summary>
		  /// Walk targets used by the Lerp steps in Update.
		  /// </summary>
		  Vector3 positionChiku;
		  Vector3 positionWaiter;
		  Vector3 positionMellerex;
		  Vector3 positionMellerexFirst;
		  Vector3 positionWaiterInScene;
		public static bool isEnable=false;
		/// <summary>
		/// Set by readNextShapeFromJob when a new shape arrives. Update handles that shape once and
		/// clears the flag.
		/// </summary>
		public bool reset=false;
		public int mellerexIndex=0;
		/// <summary>
		/// While true, Update calls panOut each frame. panOut clears it once the background is high
		/// enough.
		/// </summary>
		private bool isDecisionReceive=false;
		/// <summary>
		/// While true, Update calls panIn each frame until the background is back near rest.
		/// </summary>
		private bool isDecisionSelected=false;
		private bool isDecisionPresent=false;
		private bool isReceiveWaiter=false;
		private string mappingStringMellerex;
		private string mappingStringChiku;
		private string mappingStringWaiter;
		private string[] anshularray;
		private string mellerexMappingText;
		private string[] chikuarray;
		private string chikuMappingText;
		private string[] waiterarray;
		private string waiterMappingText;
		/// <summary>
		/// Threshold parsed from the last conditional chooser; it is static, so other scripts can
		/// read it.
		/// </summary>
		public static int conditionlValue;
		private string selectedText;
		APShapeElement prevshape; 
		public bool isfader=false;
		/// <summary>
		/// Guards receiveScenChanger so a fade starts only once. setnextShpeFromSceneChanger clears
		/// it.
		/// </summary>
		public bool istrue;
		GameObject[] decisionObjects;
		private static Dictionary<string,int> kx;
	void Start()
	{
	}

	void OnDisable()
	{
		// Disposes every queued job and empties the shared list, so no job from this scene stays
		// queued.
		for (int i = 0; i < StartGame.instance.jobsList.Count; i++) {
			job j = (job)StartGame.instance.jobsList [i];
		
			j.DisposeJob ();
		}

		StartGame.instance.jobsList.Clear();

		// Each audio source is stopped only if it exists and has a clip assigned.
		if (audioBg != null && audioBg.clip != null) {

			audioBg.Stop ();
		}
		if (audio != null && audio.clip != null) {

			audio.Stop ();
		}
	}

	void OnEnable()
	{
		// With isDecisionSelected set, Update pans the view back down. panIn returns at once if
		// the background is already below y=10.
		isDecisionSelected=true;
		isDecisionPresent=false;
		giftObj.SetActive(false);

		audioBg.clip=Resources.Load<AudioClip>("sounds/coffeshopSounds/music");
		audioBg.loop=true;
		if(StartGame.music == StartGame.musicOn && audioBg.clip!=null)
		{
			audioBg.Play();
		}
		// Both counters are read by GameWin to decide the empty-hand and first-attempt
		// achievements.
		PlayerPrefs.SetInt("m2emptyhand",0);
		PlayerPrefs.Save();
		PlayerPrefs.SetInt("m2failcount",0);
		PlayerPrefs.Save();
		Instance = this;
		propName = 0;
		startMissions.instance.isPauseClicked = false;
		startMissions.instance.isSettingClicked = false;
		startMissions.isPauseEnable = false;
		pauseGameobj.SetActive (false);
		settingGameobj.SetActive (false);
		gameOverobj.SetActive (false);
		gameWinobj.SetActive (false);
		isfader=false;
		fromReadAfterFader=false;
		isPause=false;
		reset = false;
		isReceiveCharacterTransitionChiku=false;
		// Chiku is placed at x=604, then the walk target is set to x=-45. She moves there only
		// once a CharacterTransition for "Chiku" sets her flag.
		positionChiku=new Vector3(604,276,0);
		girlObject.transform.localPosition=positionChiku;
		positionChiku=new Vector3(-45,276,0);
		positionMellerexFirst=MellerexObject.transform.localPosition;
		waiterObject.transform.localPosition=destTranssform1_Waiter.localPosition;
		isReceiveCharacterTransitionWaiter=false;
		isReceiveCharacterTransitionMellerex=false;
		isReceiveCharacterTransitionChiku=false;
		introhandler.isSkip = false;
		// All props start hidden; recievePropsChanger and enableProps show them later.
		for(int i = 0;i<propsExpressions.Length;i++)
		{
			propsExpressions[i].SetActive(false);

		}
		// The lookups are rebuilt on every enable. Dictionary.Add throws ArgumentException if two
		// objects share a name (for expressions, names equal ignoring case).
		propsExp=new Dictionary<string, GameObject> ();
		propsExp.Clear ();
		for(int i = 0;i<propsExpressions.Length;i++)
		{
			propsExp.Add(propsExpressions[i].name,propsExpressions[i]);
			 
		}
		clipsDictionary=new Dictionary<string, float> ();
		clipsDictionary.Clear ();
		for(int i=0;i<clips.Length;i++)
		{
			clipsDictionary.Add(clips[i].name,clips[i].length);

		}

		waiterBubblesDictonary=new Dictionary<int, GameObject> ();
		waiterBubblesDictonary.Clear ();
		for(int i = 0;i<waiterBubbles.Length;i++)
		{
			waiterBubblesDictonary.Add(i,waiterBubbles[i]);
			
		}
		mellerexBubblesDictonary=new Dictionary<int, GameObject> ();
		mellerexBubblesDictonary.Clear ();
		for(int i = 0;i<mellerexBubbles.Length;i++)
		{
			mellerexBubblesDictonary.Add(i,mellerexBubbles[i]);
			
		}
		chikuBubblesDictonary=new Dictionary<int, GameObject> ();
		chikuBubblesDictonary.Clear ();
		for(int i = 0;i<chikuBubbles.Length;i++)
		{
			chikuBubblesDictonary.Add(i,chikuBubbles[i]);
			
		}

		waiterExp=new Dictionary<string, GameObject> ();
		waiterExp.Clear ();
		for(int i = 0;i<waiterExpressions.Length;i++)
		{
			waiterExp.Add(waiterExpressions[i].name.ToLower(),waiterExpressions[i]);
			
		}

		mellerexExp=new Dictionary<string, GameObject> ();
		mellerexExp.Clear ();
		for(int i = 0;i<mellerexExpressions.Length;i++)
		{
			mellerexExp.Add(mellerexExpressions[i].name.ToLower(),mellerexExpressions[i]);
			
		}

		chikuExp=new Dictionary<string, GameObject> ();
		chikuExp.Clear ();
		for(int i = 0;i<chikuExpressions.Length;i++)
		{
			chikuExp.Add(chikuExpressions[i].name.ToLower(),chikuExpressions[i]);
			
		}

		// Starts the story graph at its first shape; the rest of the scene works from this
		// handler.
		shape=StoryPicker.getInstance().ReadStory ("coffeeshop_updated8", 0,0,"native");

		lenght = 0;

		// If the first shape is a Dialogue, its wait length is the voice-over clip's length. A
		// voice-over name missing from clips throws KeyNotFoundException.
		if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
			
			lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];


		}

		
		// Bubbles are hidden and default expressions shown before the first job is queued.
		clearChatObjects();
		changeExpressions("Mellerex_NormalGlance","Chiku_Normal","Waiter_Normal");
		// Queues the first job with readNextShapeFromJob as its callback; the delegate is passed
		// both to the constructor and to setReadNextShape.
		job j = new job(shape, shape.getCurrentShape().GetTime(),new job.ReadNextShape(readNextShapeFromJob),true ,lenght,clipsDictionary);

		j.setReadNextShape (new job.ReadNextShape(readNextShapeFromJob));
		StartGame.instance.jobsList.Add(j);
	}

	/// <summary>
	/// Same teardown as OnDisable, callable directly rather than by Unity.
	/// </summary>
	public void OnDisableCustom()
	{
		for (int i = 0; i < StartGame.instance.jobsList.Count; i++) {
			job j = (job)StartGame.instance.jobsList [i];
			
			j.DisposeJob ();
		}
		
		StartGame.instance.jobsList.Clear();
		
		if (audioBg != null && audioBg.clip != null) {
			
			audioBg.Stop ();
		}
		if (audio != null && audio.clip != null) {
			
			audio.Stop ();
		}
	}


	/// <summary>
	/// Same setup as OnEnable, except that m2failcount is not reset. A loss recorded earlier
	/// therefore still blocks the first-attempt achievement in GameWin.
	/// </summary>
	public void OnEnableCustom()
	{
		isDecisionSelected=true;
		isDecisionPresent=false;
		giftObj.SetActive(false);

		audioBg.clip=Resources.Load<AudioClip>("sounds/coffeshopSounds/music");
		audioBg.loop=true;
		if(StartGame.music == StartGame.musicOn && audioBg.clip!=null)
		{
			audioBg.Play();
		}
		PlayerPrefs.SetInt("m2emptyhand",0);
		PlayerPrefs.Save();
		Instance = this;
		propName = 0;
		startMissions.instance.isPauseClicked = false;
		startMissions.instance.isSettingClicked = false;
		startMissions.isPauseEnable = false;
		pauseGameobj.SetActive (false);
		settingGameobj.SetActive (false);
		gameOverobj.SetActive (false);
		gameWinobj.SetActive (false);
		isfader=false;
		fromReadAfterFader=false;
		isPause=false;
		reset = false;
		isReceiveCharacterTransitionChiku=false;
		positionChiku=new Vector3(604,276,0);
		girlObject.transform.localPosition=positionChiku;
		positionChiku=new Vector3(-45,276,0);
		positionMellerexFirst=MellerexObject.transform.localPosition;
		waiterObject.transform.localPosition=destTranssform1_Waiter.localPosition;
		isReceiveCharacterTransitionWaiter=false;
		isReceiveCharacterTransitionMellerex=false;
		isReceiveCharacterTransitionChiku=false;
		introhandler.isSkip = false;
		for(int i = 0;i<propsExpressions.Length;i++)
		{
			propsExpressions[i].SetActive(false);
			
		}
		propsExp=new Dictionary<string, GameObject> ();
		propsExp.Clear ();
		for(int i = 0;i<propsExpressions.Length;i++)
		{
			propsExp.Add(propsExpressions[i].name,propsExpressions[i]);
			
		}
		clipsDictionary=new Dictionary<string, float> ();
		clipsDictionary.Clear ();
		for(int i=0;i<clips.Length;i++)
		{
			clipsDictionary.Add(clips[i].name,clips[i].length);
			
		}
		
		waiterBubblesDictonary=new Dictionary<int, GameObject> ();
		waiterBubblesDictonary.Clear ();
		for(int i = 0;i<waiterBubbles.Length;i++)
		{
			waiterBubblesDictonary.Add(i,waiterBubbles[i]);
			
		}
		mellerexBubblesDictonary=new Dictionary<int, GameObject> ();
		mellerexBubblesDictonary.Clear ();
		for(int i = 0;i<mellerexBubbles.Length;i++)
		{
			mellerexBubblesDictonary.Add(i,mellerexBubbles[i]);
			
		}
		chikuBubblesDictonary=new Dictionary<int, GameObject> ();
		chikuBubblesDictonary.Clear ();
		for(int i = 0;i<chikuBubbles.Length;i++)
		{
			chikuBubblesDictonary.Add(i,chikuBubbles[i]);
			
		}
		
		waiterExp=new Dictionary<string, GameObject> ();
		waiterExp.Clear ();
		for(int i = 0;i<waiterExpressions.Length;i++)
		{
			waiterExp.Add(waiterExpressions[i].name.ToLower(),waiterExpressions[i]);
			
		}
		
		mellerexExp=new Dictionary<string, GameObject> ();
		mellerexExp.Clear ();
		for(int i = 0;i<mellerexExpressions.Length;i++)
		{
			mellerexExp.Add(mellerexExpressions[i].name.ToLower(),mellerexExpressions[i]);
			
		}
		
		chikuExp=new Dictionary<string, GameObject> ();
		chikuExp.Clear ();
		for(int i = 0;i<chikuExpressions.Length;i++)
		{
			chikuExp.Add(chikuExpressions[i].name.ToLower(),chikuExpressions[i]);
			
		}
		
		shape=StoryPicker.getInstance().ReadStory ("coffeeshop_updated8", 0,0,"native");
		
		lenght = 0;
		
		if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
			
			lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
			
			
		}
		
		
		clearChatObjects();
		changeExpressions("Mellerex_NormalGlance","Chiku_Normal","Waiter_Normal");
		job j = new job(shape, shape.getCurrentShape().GetTime(),new job.ReadNextShape(readNextShapeFromJob),true ,lenght,clipsDictionary);
		
		j.setReadNextShape (new job.ReadNextShape(readNextShapeFromJob));
		StartGame.instance.jobsList.Add(j);
	}

	public void configureChat(string chatId,shapeHandler chat)
		{
		}

	/// <summary>
	/// Hides the loading panel and queues a job for the current shape, using the last computed
	/// voice-over length.
	/// </summary>
	public void loading()
		{
			loadingGameobj.SetActive(false);
		job j = new job(shape, shape.getCurrentShape().GetTime(),new job.ReadNextShape(readNextShapeFromJob),true ,lenght,clipsDictionary);
		
		j.setReadNextShape (new job.ReadNextShape(readNextShapeFromJob));
		StartGame.instance.jobsList.Add(j);
		}






	// Update is called once per frame
	void Update ()
	{
        

        // Shapes are handled only when one has arrived and the game isn't paused. Dispatch
        // compares the exact runtime type, so a subclass of a listed shape type matches no branch.
        if (reset && startMissions.isPauseEnable == false)
        {
            // A shape reached after a scene fade raises isfader once.
            if (fromReadAfterFader == true)
            {
                isfader = true;
                fromReadAfterFader = false;
            }
            // A decision hides the bubbles, starts the upward pan and builds one option button per
            // node; the story waits for send.
            if (nextShape.GetType() == typeof(Decision))
            {
                clearChatObjects();
                isDecisionReceive = true;
                isDecisionPresent = true;
                receiveDecieson(nextShape);

                Debug.Log("Decision====");
            }
            else if (nextShape.GetType() == typeof(GameOver))
            {
                GameOver();
                Debug.Log("GameOver====" + nextShape.GetText());
            }
            else if (nextShape.GetType() == typeof(GameWin))
            {
                GameWin();
                Debug.Log("GameWin====" + nextShape.GetText());
            }
            else if (nextShape.GetType() == typeof(Dialogue))
            {
                clearChatObjects();
                // Example: with indices 0/1/2,
                // "a:Mellerex_NormalGlance,b:Chiku_Normal,c:Waiter_Normal" gives each character
                // the text after its colon. With only two entries, the waiter slot at index 2 is
                // absent and the waiter keeps Waiter_Normal. An entry without a colon throws
                // IndexOutOfRangeException.
                string[] SpotIdArray = ((Dialogue)nextShape).getSpotMappingId().Split(',');
                // The waiter defaults to Waiter_Normal on every dialogue. Chiku is defaulted only
                // when the list has one or two entries, and Mellerex keeps its previous expression
                // if its entry is missing.
                waiterMappingText = "Waiter_Normal";
                for (int i = 0; i < SpotIdArray.Length; i++)
                {
                    if (SpotIdArray.Length == 1)
                    {
                        chikuMappingText = "Chiku_Normal";
                    }
                    if (SpotIdArray.Length == 2)
                    {
                        if (waiterIndex == 2)
                        {
                            waiterMappingText = "Waiter_Normal";
                        }
                        if (chikuIndex == 2)
                        {
                            chikuMappingText = "Chiku_Normal";
                        }
                    }

                    if (i == mellerexIndex)
                    {
                        mappingStringMellerex = SpotIdArray[i];
                        anshularray = mappingStringMellerex.Split(':');
                        mellerexMappingText = anshularray[1];
                    }
                    if (i == chikuIndex)
                    {
                        mappingStringChiku = SpotIdArray[i];
                        chikuarray = mappingStringChiku.Split(':');
                        chikuMappingText = chikuarray[1];
                    }
                    if (i == waiterIndex)
                    {
                        mappingStringWaiter = SpotIdArray[i];
                        waiterarray = mappingStringWaiter.Split(':');
                        waiterMappingText = waiterarray[1];
                    }
                }
                
                // The spot id chooses the speaker: s4_msg shows Mellerex's bubble, s5_msg Chiku's
                // and s7_msg the waiter's. Any other id shows no bubble, but expressions still
                // update.
                string spotId = ((Dialogue)nextShape).getSpotId();
                if (spotId != null)
                {
                    if (spotId.Equals("s4_msg"))
                    {

                        recieveMellerex(((Dialogue)nextShape).GetText(), mellerexMappingText, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
                    }
                    else if (spotId.Equals("s5_msg"))
                    {
                        recieveChiku(nextShape.GetText(), chikuMappingText, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());

                    }
                    else if (spotId.Equals("s7_msg"))
                    {
                        recieveWaiter(nextShape.GetText(), chikuMappingText, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());

                    }
                }
                Debug.Log("dialog====" + nextShape.GetText());

                changeExpressions(mellerexMappingText, chikuMappingText, waiterMappingText);
            }
            else if (nextShape.GetType() == typeof(Timer))
            {
                Debug.Log("Timer====" + nextShape.GetTime());
            }
            else if (nextShape.GetType() == typeof(PrizeDeductor))
            {
                Debug.Log("PrizeDeductor====" + nextShape.GetText());
                receivePrizeDeductor(((PrizeDeductor)nextShape).getPrize());
            }
            else if (nextShape.GetType() == typeof(CharacterTransition))
            {
                Debug.Log("CharacterTransition====" + nextShape.GetText());
                receiveCharacterTransition(((CharacterTransition)nextShape).getCharId(), ((CharacterTransition)nextShape).getDestSpot());
            }
            else if (nextShape.GetType() == typeof(PropsChanger))
            {
                Debug.Log("PropsChanger====" + nextShape.GetText());
                recievePropsChanger(((PropsChanger)nextShape).getSpotMapping(), ((PropsChanger)nextShape).isReset());
            }
            else if (nextShape.GetType() == typeof(SoundEffect))
            {
                recieveSoundSfx(((SoundEffect)nextShape).getFileName(), ((SoundEffect)nextShape).getAction(), ((SoundEffect)nextShape).isInLoop());
                Debug.Log("SoundEffect====" + nextShape.GetText());
            }
            else if (nextShape.GetType() == typeof(RectSceneChanger))
            {

                Debug.Log("rectscenechagaer====" + nextShape.GetText());
                receiveScenChanger(nextShape.GetText());
            }
            else if (nextShape.GetType() == typeof(RectGift))
            {
                Debug.Log("RectGift====");
                receivegift(nextShape);
            }
            else if (nextShape.GetType() == typeof(ClearSpot))
            {
                Debug.Log("Characterspot====");
                recieveclearSpot(((ClearSpot)nextShape).getSpotMapping());
            }
            else if (nextShape.GetType() == typeof(BgSelector))
            {
                Debug.Log("BgSelector====");
                receiveBgSelector(((BgSelector)nextShape).getBgName(), ((BgSelector)nextShape).getSpotMapping(), ((BgSelector)nextShape).isReset());
            }
            else if (nextShape.GetType() == typeof(RectConditionalChooser))
            {
                Debug.Log("RectConditionalChooser====");
                receiveConditional();
            }
            reset = false;
        }

		// fracJourney = 4 / distance, so each frame Lerp moves the object exactly 4 units toward
		// its target. From x=604 to x=-45 (649 units), t is about 0.0062, which is 4 units. Within
		// 4 units, t exceeds 1 and Lerp clamps it, so the object lands on the target. At zero
		// distance, 4/0 is infinity, which also clamps to 1, so it stays put. The flag is not
		// cleared here.
		if(isReceiveCharacterTransitionChiku)
		{
			journeyLength = Vector3.Distance(girlObject.transform.localPosition,positionChiku);
			float speed = 4;
			float fracJourney =speed/journeyLength;
			girlObject.transform.localPosition = Vector3.Lerp(girlObject.transform.localPosition ,positionChiku, fracJourney);
		}

		if(isReceiveCharacterTransitionWaiter)
		{
			journeyLength = Vector3.Distance(waiterObject.transform.localPosition,positionWaiter);
			float speed = 4;
			float fracJourney =speed/journeyLength;
			waiterObject.transform.localPosition = Vector3.Lerp(waiterObject.transform.localPosition ,positionWaiter, fracJourney);
		}

		if(isReceiveCharacterTransitionMellerex)
		{
			journeyLength = Vector3.Distance(MellerexObject.transform.localPosition,positionMellerex);
			float speed = 4;
			float fracJourney =speed/journeyLength;
			MellerexObject.transform.localPosition = Vector3.Lerp(MellerexObject.transform.localPosition ,positionMellerex, fracJourney);
		}

		// Both pans run one step per frame, and each clears its own flag when it reaches its
		// limit.
		if(isDecisionReceive)
		{
			panOut();
		}


		if(isDecisionSelected)
		{
			panIn();
		}

		
}
	/// <summary>
	/// Each comma-separated entry has the form "x:key", and the key after the colon names a prop
	/// exactly. isreset true hides it and false shows it. An unknown key throws
	/// KeyNotFoundException.
	/// </summary>
	public void recievePropsChanger(string propsName,bool isreset)
		{
		string spotIdPropsChanger=null;
		string[] parts=null;
		string propKey=null;
		string[] SpotIdArray=propsName.Split(',');
		for (int i = 0; i < SpotIdArray.Length; i++)
		{
			spotIdPropsChanger=SpotIdArray[i];
			parts=spotIdPropsChanger.Split(':');
			propKey=parts[1];
		
			if(isreset==true)
			{
				propsExp[propKey].SetActive(false);
				
			}else if(isreset==false)
			{
				propsExp[propKey].SetActive(true);
				
			}
		}


		}
	/// <summary>
	/// int.Parse throws FormatException on a non-integer prize. The amount is subtracted with no
	/// check against a minimum, and the new balance is written to "rmsAmount" without calling
	/// PlayerPrefs.Save.
	/// </summary>
	public void receivePrizeDeductor(string prize)
		{
		Debug.Log ("StartGame.totalCurrency ==="+StartGame.totalCurrency);
		int prizeVar=int.Parse(prize);
		StartGame.totalCurrency -= prizeVar;
		PlayerPrefs.SetInt("rmsAmount", StartGame.totalCurrency);
		Debug.Log ("StartGame.totalCurrency ==="+prizeVar);
		Debug.Log ("StartGame.totalCurrency ==="+StartGame.totalCurrency);
		}

	/// <summary>
	/// A balance below the chooser's threshold follows out connector 0, otherwise connector 1.
	/// Example: threshold 500 with balance 300 takes [0], and balance 500 takes [1]. An unconnected
	/// connector (-1) or an unknown id leaves the current shape unchanged, and a zero-delay job is
	/// queued either way.
	/// </summary>
	public void receiveConditional()
		{
		string prize=((RectConditionalChooser)nextShape).getPrize();
		conditionlValue=int.Parse(prize);
		Debug.Log ("conditionlValue =="+conditionlValue);
	
		// Shows the threshold in a text under the in-app purchase object.
		StartGame.instance.objInappPurchase.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = conditionlValue+"";
		int value=int.Parse(prize);
		OutConnector[] outConnectorArrayConditions=((RectConditionalChooser)nextShape).getAllOutConnections();
		if(StartGame.totalCurrency < value)
		{
			if (outConnectorArrayConditions [0].GetConnectedInConnectorID () != -1) {
				APShapeElement element = findShape (outConnectorArrayConditions [0].GetConnectedInConnectorID ());
				if (element != null) {
					shape.setCurrentShape (element);
					shape.setParentShape (null);
				}
			}
		}else{
			if (outConnectorArrayConditions [1].GetConnectedInConnectorID () != -1) {
				APShapeElement element = findShape (outConnectorArrayConditions [1].GetConnectedInConnectorID ());
				if (element != null) {
					shape.setCurrentShape (element);
					shape.setParentShape (null);
				}
			}
		}

		job.ReadNextShape jobdel = new job.ReadNextShape (readNextShapeFromJob);
		job j = new job (shape, 0, jobdel, true,0,clipsDictionary);
		StartGame.instance.jobsList.Add (j);

		}


	/// <summary>
	/// Vector2.Lerp clamps t to 1, so each call simply adds the offset: Bg +10, tables +12,
	/// tableBar +20. Shifting offsetMin and offsetMax equally moves anchoredPosition by the same
	/// amount. From y=0, Bg reaches 140 after 14 steps, and the next call ends the pan.
	/// </summary>
	public void panOut()
	{
		Debug.Log(Bg.anchoredPosition.y);
		if(Bg.anchoredPosition.y >130)
		{
			isDecisionReceive=false;
			return;
		}
		
		Bg.offsetMin = Vector2.Lerp (Bg.offsetMin, Bg.offsetMin+new Vector2 (0, 10), 10);
		Bg.offsetMax = Vector2.Lerp (Bg.offsetMax, Bg.offsetMax+new Vector2 (0, 10), 10);
		
		tables.offsetMin = Vector2.Lerp (tables.offsetMin, tables.offsetMin+new Vector2 (0, 12), 10);
		tables.offsetMax = Vector2.Lerp (tables.offsetMax, tables.offsetMax+new Vector2 (0, 12), 10);
		
		tableBar.offsetMin = Vector2.Lerp (tableBar.offsetMin, tableBar.offsetMin+new Vector2 (0, 20), 20);
		tableBar.offsetMax = Vector2.Lerp (tableBar.offsetMax, tableBar.offsetMax+new Vector2 (0, 20), 20);
	}
	
	/// <summary>
	/// Mirror of panOut. From y=140, 14 steps bring Bg to 0, and the next call ends the pan because
	/// 0 &lt; 10.
	/// </summary>
	public void panIn()
	{
		Debug.Log(Bg.anchoredPosition.y);
		if(Bg.anchoredPosition.y <10)
		{
			isDecisionSelected =false;
			return;
		}

		Bg.offsetMin = Vector2.Lerp (Bg.offsetMin, Bg.offsetMin+new Vector2 (0, -10), 10);
		Bg.offsetMax = Vector2.Lerp (Bg.offsetMax, Bg.offsetMax+new Vector2 (0, -10), 10);
		
		tables.offsetMin = Vector2.Lerp (tables.offsetMin, tables.offsetMin+new Vector2 (0, -12), 10);
		tables.offsetMax = Vector2.Lerp (tables.offsetMax, tables.offsetMax+new Vector2 (0, -12), 10);
		
		tableBar.offsetMin = Vector2.Lerp (tableBar.offsetMin, tableBar.offsetMin+new Vector2 (0, -20), 20);
		tableBar.offsetMax = Vector2.Lerp (tableBar.offsetMax, tableBar.offsetMax+new Vector2 (0, -20), 20);
	}
	/// <summary>
	/// Hides every bubble. The dictionaries must already be built by OnEnable.
	/// </summary>
	public void clearChatObjects()
	{
		for(int i = 0;i<mellerexBubbles.Length;i++)
		{
			mellerexBubblesDictonary[i].SetActive(false);
		}
		for(int i = 0;i<chikuBubbles.Length;i++)
		{
			chikuBubblesDictonary[i].SetActive(false);
		}
		for(int i = 0;i<waiterBubbles.Length;i++)
		{
			waiterBubblesDictonary[i].SetActive(false);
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
	/// Order matters: the flags start the pan back, the chosen branch is resolved and queued, then
	/// the option panel is hidden and its buttons destroyed.
	/// </summary>
	public void send()
	{
		
		isDecisionSelected=true;
		isDecisionPresent=false;
		setnextShpeFromDecieson();
		optionRect.SetActive(false);
		removePrevDecisions(); 
	}

	/// <summary>
	/// Follows the chosen node's out connector to its target shape. A single-scene RectSceneShape
	/// reached from a Decision is queued with the connector's own time and returns early. Every
	/// other case is queued with zero delay. If findShape returns null, the handler's current shape
	/// stays on the decision.
	/// </summary>
	public void setnextShpeFromDecieson()
	{
		Decision decision = (Decision)nextShape;
		ArrayList nodes = decision.GetDecisionNodes ();
		DecisionNode dn = (DecisionNode) nodes [selectedIndex];
		int connectedId = dn.GetOutConnector ().GetConnectedInConnectorID ();
		//next shape changes
		prevshape=nextShape;
		nextShape = findShape (connectedId);

		
		if (nextShape != null)
		{
		
			if(nextShape.GetType()==typeof(RectSceneShape))
			{
				if (((RectSceneShape)nextShape).size () == 1) {
					shape.setCurrentShape (nextShape);
					shape.setParentShape (null);
					if (prevshape.GetType () == typeof(Decision)) {
						job.ReadNextShape jobdel = new job.ReadNextShape (readNextShapeFromJob);
						job j = new job (shape, dn.GetOutConnector ().GetTime (), jobdel, true,0,clipsDictionary);
						StartGame.instance.jobsList.Add (j);
						return;
					}
				} else {
					shape.setCurrentShape (nextShape);
					shape.setParentShape (null);
				}
			}else{
					shape.setCurrentShape (nextShape);
				shape.setParentShape (null);
			}
		
		}
		
		
		// Updates lenght from the Dialogue's voice-over clip; the job queued below is still built
		// with zero delay and zero length.
		if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
			
			lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
			
			
		}
		
		job.ReadNextShape jobdel1 = new job.ReadNextShape (readNextShapeFromJob);
		job j1 = new job (shape, 0, jobdel1, true,0,clipsDictionary);
		StartGame.instance.jobsList.Add (j1);
	}

	/// <summary>
	/// Acts only when nextShape is a RectSceneChanger. It follows the changer's single out
	/// connector, queues a job with the new shape's voice-over length, and clears istrue so a later
	/// scene change can fade again.
	/// </summary>
	public void setnextShpeFromSceneChanger()
	{

		fromReadAfterFader=true;

		if (nextShape.GetType () == typeof(RectSceneChanger)) {

			RectSceneChanger changer = (RectSceneChanger)nextShape;
			int connectedIdRs = changer.getOutConnector ().GetConnectedInConnectorID ();
			nextShape = findShape (connectedIdRs);
			
			if (nextShape != null) {
				shape.setCurrentShape (nextShape);
				shape.setParentShape (null);
			}
			
			lenght = 0;

			if (shape.getCurrentShape ().GetType () == typeof(Dialogue)) {
				
				lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
				
				
			}

			job.ReadNextShape jobdel1 = new job.ReadNextShape (readNextShapeFromJob);
			job j1 = new job (shape, 0, jobdel1, true, lenght,clipsDictionary);
			StartGame.instance.jobsList.Add (j1);

			istrue=false;
		}
	
	}
	public void scenechangerLoading()
	{

			


			

	}
	/// <summary>
	/// Destroy takes effect at the end of the frame, so childCount does not change during the loop
	/// and every child is visited.
	/// </summary>
	public void removePrevDecisions()
	{
			for(int i = 0 ;i<optionContainer.transform.childCount;i++)
			{
					Destroy (optionContainer.transform.GetChild(i).gameObject);
			}
	}
	/// <summary>
	/// Linear search by id through the sub-story's scene list; returns null when no shape matches,
	/// and callers check for that.
	/// </summary>
	public APShapeElement findShape(int id)
	{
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
	/// Records the loss so GameWin withholds the first-attempt achievement until OnEnable resets
	/// it, then shows an interstitial ad, logs an analytics event and opens the game-over panel.
	/// </summary>
	public void GameOver()
	{
		PlayerPrefs.SetInt("m2failcount",1);
		PlayerPrefs.Save();
		HeyzapController.instance.ShowIntertialAds();
		flurryAdapter.Instance.eventFlurry ("Level 2 loss");
		gameOverobj.SetActive(true);
	}
	/// <summary>
	/// Grants achievements when "m2emptyhand" is 1 and when "m2failcount" is 0. GetInt returns 0
	/// for a missing key, which also counts as no loss. The third mission is then unlocked in
	/// PlayerPrefs.
	/// </summary>
	public void GameWin()
	{
		HeyzapController.instance.ShowIntertialAds();

		if (PlayerPrefs.GetInt("m2emptyhand",0).Equals(1)) { 
			PlayGameServices.instance.UnlockAchievement(PlayGameServices.instance.skill_win_hearts);
		}
		if (PlayerPrefs.GetInt("m2failcount").Equals(0)) {
			PlayGameServices.instance.UnlockAchievement(PlayGameServices.instance.its_done_in_first_attempt);
		}
		flurryAdapter.Instance.eventFlurry ("Level 2 win");
		gameWinobj.SetActive(true);
		PlayerPrefs.SetInt ("thirdMissionUnlocked",1);
	}

	/// <summary>
	/// The name chooses which character walks, and an unrecognised name leaves the flags as they
	/// were. Chiku's target is never changed here, so she always walks to positionChiku, and an
	/// unmatched destvalue keeps the previous targets.
	/// </summary>
	public void receiveCharacterTransition(string name,string destvalue)
	{
		clearChatObjects();

		if(name.Equals("Chiku"))
		{
			isReceiveCharacterTransitionChiku = true;
			isReceiveCharacterTransitionWaiter = false;
			isReceiveCharacterTransitionMellerex = false;
		}
		if(name.Equals("Waiter"))
		{
			isReceiveCharacterTransitionWaiter = true;
			isReceiveCharacterTransitionChiku = false;
			isReceiveCharacterTransitionMellerex = false;
		}

		if(name.Equals("Mellerex"))
		{
			isReceiveCharacterTransitionMellerex = true;
			isReceiveCharacterTransitionWaiter = false;
			isReceiveCharacterTransitionChiku = false;
		}
		if(destvalue != null)
		{

			if(destvalue.Equals("dest2"))
			{
				positionWaiter=destTranssform2_Waiter.localPosition;
				positionMellerex = destTranssform2_Mellerex.localPosition;
			}

			if(destvalue.Equals ("dest1"))
			{
				positionWaiter=destTranssform1_Waiter.localPosition;
				positionMellerex = destTranssform1_Mellerex.localPosition;
			}
			if(destvalue.Equals("dest3_Mellerex"))
			{
				positionMellerex = destTranssform3_Mellerex.localPosition;
			}
		}
		
	}

	public void receiveBgSelector(string bgname,string spot,bool isreset)
	{
		// "room_bg" stops the music and loads another scene, leaving this one.
		if(bgname.Equals("room_bg"))
		{
			audioBg.Stop();
			Application.LoadLevel("sceneRoom");
		}
		else if(bgname.Equals ("mock_2"))
		{
			job.ReadNextShape jobdel1 = new job.ReadNextShape (readNextShapeFromJob);
			job j1 = new job (shape, shape.getCurrentShape().GetTime(), jobdel1, true,lenght,clipsDictionary);
			StartGame.instance.jobsList.Add (j1);
		}
		else if(bgname.Equals ("mock_3_1"))
		{
			// mock_3_1 hides the props and remaps the spot positions so the waiter's expression is
			// read from index 1 and Chiku's from 2. It also stops any walk in progress.
			disableProps();
			mellerexIndex=0;
			chikuIndex = 2;
			waiterIndex = 1;

			isReceiveCharacterTransitionChiku=false;
			isReceiveCharacterTransitionMellerex=false;
			isReceiveCharacterTransitionWaiter=false;
			if(isreset == true)
			{
				girlObject.SetActive(false);
				MellerexObject.transform.localPosition=mellerexTransformWithWaiterTalk.localPosition;
				// The angles come from this handler's own rotation with only y replaced, so
				// Mellerex copies x and z from it.
				Vector3 angles = transform.rotation.eulerAngles;
				angles.y=180;
				MellerexObject.transform.localRotation=Quaternion.Euler(angles);
				waiterObject.transform.localPosition=destTranssform2_Waiter.localPosition;
			}
			job.ReadNextShape jobdel1 = new job.ReadNextShape (readNextShapeFromJob);
			job j1 = new job (shape, shape.getCurrentShape().GetTime(), jobdel1, true,lenght,clipsDictionary);
			StartGame.instance.jobsList.Add (j1);
		}
		else if(bgname.Equals ("mock_3_2"))
		{
            // mock_3_2 restarts the music only when the music setting is on. It restores the
            // props, the indices and, on reset, the original positions and facing.
            if (StartGame.music == StartGame.musicOn) { 
			audioBg.clip=Resources.Load<AudioClip>("sounds/coffeshopSounds/music");
			audioBg.loop=true;
			if(audioBg.clip!=null)
				audioBg.Play();
            }
			enableProps();
			mellerexIndex=0;
			chikuIndex = 1;
			waiterIndex = 2;

			isReceiveCharacterTransitionChiku=false;
			isReceiveCharacterTransitionMellerex=false;
			isReceiveCharacterTransitionWaiter=false;
			if(isreset == true)
			{
				girlObject.SetActive(true);
				MellerexObject.transform.localPosition = destTranssform3_Mellerex.localPosition;
				Vector3 angles = transform.rotation.eulerAngles;
				angles.y=0;
				MellerexObject.transform.localRotation=Quaternion.Euler(angles);
				waiterObject.transform.localPosition=destTranssform1_Waiter.localPosition;
			}
			job.ReadNextShape jobdel1 = new job.ReadNextShape (readNextShapeFromJob);
			job j1 = new job (shape, shape.getCurrentShape().GetTime(), jobdel1, true,lenght,clipsDictionary);
			StartGame.instance.jobsList.Add (j1);
		}
		else if(bgname.Equals ("inapp_bg"))
		{
			// The in-app and minigame backgrounds queue no job; clickedInappBack and
			// clickedMinigame resume the story.
			clearChatObjects();
			inappObj.SetActive(true);
		}
		else if(bgname.Equals ("minigame_bg"))
		{
			clearChatObjects();
			minigameObj.SetActive(true);
		}
	}

	/// <summary>
	/// The bill is always shown. The chocolate or flower prop is shown according to propName, and
	/// its achievement is unlocked on every call that shows it.
	/// </summary>
	public void enableProps()
	{
		if(!propsBill.activeSelf)
		{
			propsBill.SetActive(true);
		}
		if(propName == propNameChocolate)
		{
			propsChocolate.SetActive(true);
			PlayGameServices.instance.UnlockAchievement(PlayGameServices.instance.love_chocolates);
		}
		if(propName == propNameFlower)
		{
			propsFlower.SetActive(true);
			PlayGameServices.instance.UnlockAchievement(PlayGameServices.instance.girls_always_fall);
		}
	}

	public void disableProps()
	{
		if(propsBill.activeSelf)
		{
			propsBill.SetActive(false);
		}
		if(propsFlower.activeSelf)
		{
			propsFlower.SetActive(false);
		}
		if(propsChocolate.activeSelf)
		{
			propsChocolate.SetActive(false);
		}
	}

	/// <summary>
	/// Only "spot1" is handled. The loop runs within this one call, stepping x down by 0.1 until it
	/// is at most -540, so the object reaches that point before the next frame. It is then
	/// deactivated and destroyed only if strictly below -540.
	/// </summary>
	public void recieveclearSpot(string spotID)
	{
		if(spotID.Equals("spot1"))
		{
			Vector3 pos=mellerex.transform.localPosition;
			while(pos.x>-540)
			{
				pos.x-=0.1f;
				mellerex.transform.localPosition=pos;
			}
			if(pos.x<-540)
			{
				mellerex.SetActive(false);
				DestroyImmediate(mellerex);
			}
			
		}

		Debug.Log("width ==="+Screen.width);
	}

	public void recieveSoundSfx(string filename,int action,bool isInloop)
	{

	}

	/// <summary>
	/// Resumes the story after the minigame by queuing a zero-delay job for the current shape.
	/// </summary>
	public void clickedMinigame()
	{
		job.ReadNextShape jobdel1 = new job.ReadNextShape(readNextShapeFromJob);
		job j1 = new job (shape, 0, jobdel1, true,0,clipsDictionary);
		StartGame.instance.jobsList.Add (j1);
	}
	/// <summary>
	/// Closes the in-app panel and resumes the story with a zero-delay job.
	/// </summary>
	public void clickedInappBack()
	{
		inappObj.SetActive(false);
		job.ReadNextShape jobdel1 = new job.ReadNextShape(readNextShapeFromJob);
		job j1 = new job (shape, 0, jobdel1, true,0,clipsDictionary);
		StartGame.instance.jobsList.Add (j1);
	}

	public void clickedInappPurchase(string productId)
	{
		Debug.Log("inapp product id"+productId);
		Debug.Log ("inapp total currency------1"+ StartGame.totalCurrency);
		// Each of the three known product ids adds a fixed amount: 1600, 2400 or 2880. Any other
		// id leaves the balance unchanged, though it is still written back.
		switch (productId) {
			case "com.zenvilin.pkp2_pack1":
				StartGame.totalCurrency += 1600;
				break;
			
			case "com.zenvilin.pkp2_pack2":
				StartGame.totalCurrency += 2400;
				break;
			
			case "com.zenvilin.pkp2_pack3":
				StartGame.totalCurrency += 2880;
				break;
			

		}
		PlayerPrefs.SetInt ("rmsAmount", StartGame.totalCurrency);
		Debug.Log ("inapp total currency------2"+ StartGame.totalCurrency);
	}

	/// <summary>
	/// The box flags set elsewhere pick the branch. Box 1 is free and follows connector 2. Box 2
	/// costs 650, sets the chocolate prop and follows connector 0. Box 3 costs 400, sets the flower
	/// prop and follows connector 1. Example: with a balance of 500, box 3 leaves 100, while box 2
	/// clears its flag, shows the not-enough-money menu and returns, keeping the gift panel open
	/// with no job queued.
	/// </summary>
	public void clickedGiftBox()
	{
		OutConnector[] outConnectors=((RectGift)nextShape).getAllOutConnections();
		if(startMissions.giftbox1Clicked==true)
		{
			if(outConnectors[2].GetConnectedInConnectorID()!=-1)
			{
				APShapeElement element = findShape(outConnectors[2].GetConnectedInConnectorID());
				if(element!=null)
				{
					shape.setCurrentShape(element);
					shape.setParentShape(null);
				}
			}
		}else if(startMissions.giftbox2Clicked==true)
		{
			if(StartGame.totalCurrency>=650)
			{
				StartGame.totalCurrency-=650;
			}else{
				startMissions.giftbox2Clicked=false;
				StartGame.instance.objMenuNotEnoughMoney.SetActive (true);
				return;
			}
			propName = propNameChocolate;

			if(outConnectors[0].GetConnectedInConnectorID()!=-1)
			{
				APShapeElement element = findShape(outConnectors[0].GetConnectedInConnectorID());
				if(element!=null)
				{
					shape.setCurrentShape(element);
					shape.setParentShape(null);
				}
			}
			
		}else if(startMissions.giftbox3Clicked==true)
		{
			if(StartGame.totalCurrency>=400)
			{
				StartGame.totalCurrency-=400;
			}else{
				startMissions.giftbox3Clicked=false;
				StartGame.instance.objMenuNotEnoughMoney.SetActive (true);
				return;
			}
			propName = propNameFlower;
			if(outConnectors[1].GetConnectedInConnectorID()!=-1)
			{
				APShapeElement element = findShape(outConnectors[1].GetConnectedInConnectorID());
				if(element!=null)
				{
					shape.setCurrentShape(element);
					shape.setParentShape(null);
				}
			}
		}
		// After a successful choice, all flags are cleared, the view pans back, the panel closes,
		// the balance is saved to PlayerPrefs and the story continues.
		startMissions.giftbox1Clicked=false;
		startMissions.giftbox2Clicked=false;
		startMissions.giftbox3Clicked=false;

		isDecisionSelected=true;
		giftObj.SetActive(false);
		PlayerPrefs.SetInt ("rmsAmount", StartGame.totalCurrency);

		job.ReadNextShape jobdel1 = new job.ReadNextShape(readNextShapeFromJob);
		job j1 = new job (shape, 0, jobdel1, true,0,clipsDictionary);
		StartGame.instance.jobsList.Add (j1);

	}


	/// <summary>
	/// Pans the view up and shows the gift panel; the story waits for clickedGiftBox.
	/// </summary>
	public void receivegift(APShapeElement nextshape)
	{
		isDecisionReceive=true;
		giftObj.SetActive(true);
	}

	/// <summary>
	/// istrue stays true until setnextShpeFromSceneChanger clears it, so repeated deliveries of the
	/// same changer start only one fade.
	/// </summary>
	public void receiveScenChanger(string text)
	{
		if (istrue == false) {

			clearChatObjects ();

			istrue = true;

			
			Initiate.Fade (scene, myColor, 0.5f, atexture,text);
		}
	}
	/// <summary>
	/// One button is cloned from OptionObj[0] per node. Its scale is reset to one after
	/// reparenting, and its index equals the node's position, which setnextShpeFromDecieson later
	/// reads through selectedIndex.
	/// </summary>
	public void receiveDecieson(APShapeElement nexshape)
	{
		Decision decision = (Decision)nexshape;
		ArrayList nodes=decision.GetDecisionNodes();
		decisionObjects=new GameObject[nodes.Count*2];
		optionRect.SetActive(true);
		int count=0;
		foreach(DecisionNode dn in nodes)
		{
			string text=dn.GetText();
			GameObject option=Instantiate(OptionObj[0]);
			option.SetActive(true);
			option.transform.parent=optionContainer.transform;
			option.transform.localScale=Vector3.one;
			option.transform.GetChild(0).GetComponent<Text>().text=text;
			option.transform.GetComponent<options>().setText(text);
			option.transform.GetComponent<options>().setIndex(count++);
			
		}
	}

	void screenPaning()
	{
	}

	/// <summary>
	/// Waits 0.02 seconds, then reads optionRect's height and moves it up by that amount.
	/// </summary>
	IEnumerator SetOption()
	{
		yield return new WaitForSeconds(0.02f);
		float optionRectHeight=optionRect.GetComponent<RectTransform>().rect.height;

		optionRect.GetComponent<RectTransform>().anchoredPosition=new Vector2(0,optionRectHeight);
		
		
	}


	/// <summary>
	/// Drops the last four characters of the voice-over name, e.g. "line1.wav" becomes "line1",
	/// because Resources.Load takes paths without an extension. A name shorter than four characters
	/// throws. The clip plays only if it loads, and the dialogue type picks the bubble, whose text
	/// sits three children deep.
	/// </summary>
	public void recieveMellerex(string str,string spotmapping,string spotid,int type,string voiceover)
		{
		if(voiceover!=null)
		{
			voiceover = voiceover.Substring(0, voiceover.Length - 4);
		}
		audio.clip=Resources.Load<AudioClip>("sounds/coffeshopSounds/"+voiceover);
		if(audio.clip!=null)
		{
			audio.Play();
		}
		mellerexBubblesDictonary[type].SetActive(true);
		mellerexBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Text>().text=str;
	}

	/// <summary>
	/// Same steps as recieveMellerex, using the waiter's bubbles.
	/// </summary>
	public void recieveWaiter(string str,string spotmapping,string spotid,int type,string voiceover)
	{
		if(voiceover!=null)
		{
			voiceover = voiceover.Substring(0, voiceover.Length - 4);
		}
		audio.clip=Resources.Load<AudioClip>("sounds/coffeshopSounds/"+voiceover);
		if(audio.clip!=null)
		{
			audio.Play();
		}
		waiterBubblesDictonary[type].SetActive(true);
		waiterBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Text>().text=str;
	}

	/// <summary>
	/// Same steps as recieveMellerex, using Chiku's bubbles.
	/// </summary>
	public void recieveChiku(string str,string spotmapping,string spotid,int type,string voiceover)
	{
		if(voiceover!=null)
		{
			voiceover = voiceover.Substring(0, voiceover.Length - 4);
		}
		audio.clip=Resources.Load<AudioClip>("sounds/coffeshopSounds/"+voiceover);
		if(audio.clip!=null)
		{
			audio.Play();
		}
		chikuBubblesDictonary[type].SetActive(true);
		chikuBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Text>().text=str;
	}

	public void changeExpressions(string anshulex,string chikuEx,string waiterEx)
	{
		Debug.Log("mellerex express ==="+anshulex);
		Debug.Log("chiku express ==="+chikuEx);
		Debug.Log("waiter express ==="+waiterEx);

		// The achievement check uses the exact-case name, before lower-casing.
		if(chikuEx.Equals("Chiku_kissed"))
		{
			PlayGameServices.instance.UnlockAchievement(PlayGameServices.instance.i_need_guts_to_kiss);
		}
		anshulex =anshulex.ToLower();
		chikuEx = chikuEx.ToLower();
		waiterEx = waiterEx.ToLower();
		
		// Every expression of a character is hidden before the requested one is shown. An unknown
		// name throws KeyNotFoundException after the hiding has already happened.
		for(int i =0;i<mellerexExpressions.Length;i++)
		{
			mellerexExpressions[i].SetActive(false);
		}
		
		mellerexExp[anshulex].SetActive(true);
		
		// Chiku's expression changes only while her object is active; mock_3_1 with reset hides
		// her.
		if(girlObject.activeSelf)
		{
			
			for(int i =0;i<chikuExpressions.Length;i++)
			{
				chikuExpressions[i].SetActive(false);
			}
			
			chikuExp[chikuEx].SetActive(true);
		}
		
		for(int i =0;i<waiterExpressions.Length;i++)
		{
			waiterExpressions[i].SetActive(false);
		}
		
		waiterExp[waiterEx].SetActive(true);
	}

	/// <summary>
	/// Same hide-then-show step as changeExpressions, for the waiter only.
	/// </summary>
	public void changeExpressionsWaiter(string waiterEx)
	{
		Debug.Log("waiter express ==="+waiterEx);
		waiterEx = waiterEx.ToLower();
		for(int i =0;i<waiterExpressions.Length;i++)
		{
			waiterExpressions[i].SetActive(false);
		}
		
		waiterExp[waiterEx].SetActive(true);
	}
	void SetScrollRect()
	{
	}
	/// <summary>
	/// Job callback that stores the shape and its parent, then arms Update. A shape delivered while
	/// paused is stored in nextShape, but reset stays false, so it is not dispatched.
	/// </summary>
	public void readNextShapeFromJob(shapeHandler chat)
	{

		
		this.nextShape = chat.getCurrentShape ();
		this.parentShape = chat.getParentShape ();
		reset = true;
		if (startMissions.isPauseEnable)
		{
			reset = false;
		}

	}

	/// <summary>
	/// Resumes the story after a scene fade through setnextShpeFromSceneChanger.
	/// </summary>
	public void readAfetrFader(shapeHandler chat)
	{
		fromReadAfterFader = true;
		setnextShpeFromSceneChanger();
	}

	public void clickOnReplayGameOver()
	{
		Application.LoadLevel("mingameScene");
	}

	/// <summary>
	/// Clears only the static pause flag; the pause panel and isPauseClicked are left as they are.
	/// </summary>
	public void PauseResume()
	{
		startMissions.isPauseEnable = false;

	}

	/// <summary>
	/// Toggles the pause panel and flags only when settings are closed and the current shape exists
	/// and is not a scene changer, background selector, game over or game win.
	/// </summary>
	public void pauseGame()
	{
		if (startMissions.instance.isSettingClicked == false) {
			if (nextShape != null && nextShape.GetType () != typeof(RectSceneChanger)) {
				if (nextShape.GetType () != typeof(BgSelector)) {
					if (nextShape.GetType () != typeof(GameOver)) {
						if (nextShape.GetType () != typeof(GameWin)) {
							if (pauseGameobj.activeSelf == true) {
								startMissions.instance.isPauseClicked = false;
								startMissions.isPauseEnable = false;
								pauseGameobj.SetActive (false);
							} else {
								startMissions.instance.isPauseClicked = true;
								pauseGameobj.SetActive (true);
								startMissions.isPauseEnable = true;
							}
						}

					}
				}
			}
		}
	}

	public void Clickpause()
	{
			
	}
	/// <summary>
	/// Toggles the settings panel, which also pauses the game, only when pause is not open and the
	/// current shape exists and is not a scene changer or background selector.
	/// </summary>
	public void ClickSettingIcon()
	{
		if(startMissions.instance.isPauseClicked==false){
			if (nextShape == null) {
				
				return;
			} else {
				if (nextShape.GetType () != typeof(RectSceneChanger)) {
					if (nextShape.GetType () != typeof(BgSelector)) {
							if (settingGameobj.activeSelf == true) {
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
	}

}

/*
 * Runs a story-driven car scene. OnEnable builds lookup tables for clips, speech bubbles and
 * expressions, reads the "m3carkiss" story and queues a job on StartGame's job list with
 * readNextShapeFromJob as its callback. That callback only stores the shape and raises the reset
 * flag. Update, while startMissions.isPauseEnable is false, branches on the shape's runtime type
 * to show dialogue, build decision options, end the game or swap the background, then clears the
 * flag. Handlers that move the story on set the shared shapeHandler's current shape and queue a
 * new job. Decisions also pan the background up, and a sent choice pans it back down.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Drives the car scene: a job reads the story graph, hands each shape back through
/// readNextShapeFromJob, and Update acts on it once per frame while not paused.
/// </summary>
public class CarKissHandler : MonoBehaviour {

	public const int mellerexIndex = 0;
	public const int chikuIndex = 1;

	public Texture atexture;

	public GameObject settingGameobj;
    public GameObject pauseGameobj;

	public GameObject gameOverobj;
	public GameObject gameWinobj;

	/// <summary>
	/// Stays -1 until setSelectedOption runs; setnextShpeFromDecieson uses it as an index into the
	/// decision nodes, so a choice must be set before send.
	/// </summary>
	int selectedIndex = -1;

	public RectTransform Bg;
	public RectTransform tables;
	public RectTransform tableBar;
	private float top;
	private float bottom;

	public GameObject[] mellerexBubbles;
	/// <summary>
	/// Keys are array positions 0..n-1, so the dialog type number from getTypeOfDialog picks a
	/// bubble by its position in mellerexBubbles.
	/// </summary>
	private Dictionary<int,GameObject> mellerexBubblesDictonary;
	public GameObject[] chikuBubbles;
	private Dictionary<int,GameObject> chikuBubblesDictonary;

	public GameObject[] mellerexExpressions;
	/// <summary>
	/// Keys are the lowercased object names; changeExpressions lowercases the requested name so
	/// mixed-case spot mappings still match.
	/// </summary>
	Dictionary<string, GameObject> mellerexExp;
	public GameObject[] chikuExpressions;
	Dictionary<string, GameObject> chikuExp;

	public GameObject mellerexChikuKissObject;




	public bool fromReadAfterFader = false;

	/// <summary>
	/// Set in OnEnable, so it refers to the most recently enabled handler.
	/// </summary>
	static public CarKissHandler Instance;

	public string scene;
	public Color myColor;
	public Animator anim;
	public GameObject fade;
	public GameObject sceneChanger;

	public GameObject SendObj;
	public GameObject RecieveObj;
	public GameObject mellerex;
	public GameObject Chiku;
	public StoryPicker stropick;
	/// <summary>
	/// The shape most recently handed back by a job; Update, the pause and setting buttons, and the
	/// decision and scene-changer handlers all read it.
	/// </summary>
	APShapeElement nextShape;
	APShapeElement parentShape;
	float journeyLength;
	public GameObject[] OptionObj;
	public GameObject optionRect;
	public GameObject optionContainer;

	public AudioSource audio;
	public AudioSource audioBg;
    public AudioSource audioSfx;

    public AudioClip[] clips;
	/// <summary>
	/// Maps clip name to length in seconds; a Dialogue's voice-over name is looked up here to get
	/// the lenght value passed to each job.
	/// </summary>
	Dictionary<string,float> clipsDictionary;
	shapeHandler shape;
	shapeHandler thisMissiosShape;
	/// <summary>
	/// Holds the last looked-up clip length and is not reset between shapes, so a non-dialogue
	/// shape reuses the previous dialogue's length wherever a job is given lenght instead of 0f.
	/// </summary>
	float lenght = 0;
	/// <summary>
	/// Raised by readNextShapeFromJob and cleared by Update after dispatch, so each handed-back
	/// shape is handled once.
	/// </summary>
	bool reset = false;
	/// <summary>
	/// While set, Update calls panOut every frame; panOut clears it itself once the background is
	/// high enough.
	/// </summary>
	bool isDecisionReceive = false;
	bool isDecisionSelected = false;
	string selectedText;
	APShapeElement prevshape;
    public static bool isPause = false;
	public bool isfader;
	/// <summary>
	/// Static, so the parsed prize from receiveConditional stays available after this component is
	/// disabled.
	/// </summary>
	public static int conditionlValue = 0;
	public bool istrue = false;
	GameObject[] decisionObjects;
	static Dictionary<string,int> kz;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Only the voice and background sources are stopped, and only when they hold a clip; audioSfx
	/// is left as is.
	/// </summary>
	void OnDisable () {
        if (audioBg.clip != null)
        {
            audioBg.Stop();
        }
		if(audio.clip != null)
		{
			audio.Stop();
		}
	}

	void OnEnable()
	{
		// All overlay panels are hidden on every enable, so a re-entered scene starts without a
		// leftover pause, setting or result panel.
		pauseGameobj.SetActive (false);
		settingGameobj.SetActive (false);
		gameOverobj.SetActive (false);
		gameWinobj.SetActive(false);
		Instance = this;
		


		// PlayerPrefs.GetInt returns 0 for a missing key, so the achievement unlocks both when the
		// key is unset and when it is stored as 0.
		if(PlayerPrefs.GetInt("dontbuypopcorn").Equals(0))
        {
            PlayGameServices.instance.UnlockAchievement(PlayGameServices.instance.i_know_how_to_handle_ex);
        }
        fromReadAfterFader = false;	
		reset = false;

		// Tables are rebuilt on each enable; Dictionary.Add throws on a duplicate key, so clip
		// names, and expression names after lowercasing, must be unique.
		clipsDictionary = new Dictionary<string, float>();
		clipsDictionary.Clear ();
		for (var i = 0; i < clips.Length;i++) 
		{
		    clipsDictionary.Add (clips[i].name, clips[i].length);
		}
		mellerexBubblesDictonary = new Dictionary<int, GameObject> ();
		mellerexBubblesDictonary.Clear ();
		for (var i = 0; i < mellerexBubbles.Length; i++) {
			mellerexBubblesDictonary.Add (i, mellerexBubbles [i]);
		}
		mellerexExp = new Dictionary<string, GameObject> ();
		mellerexExp.Clear ();
		for (var i = 0; i < mellerexExpressions.Length; i++) {
			mellerexExp.Add (mellerexExpressions [i].name.ToLower (), mellerexExpressions [i]);
		}
		chikuBubblesDictonary = new Dictionary<int, GameObject> ();
		chikuBubblesDictonary.Clear ();
		for (var i = 0; i < chikuBubbles.Length; i++) {
			chikuBubblesDictonary.Add (i, chikuBubbles [i]);
		}
		chikuExp= new Dictionary<string, GameObject> ();
		chikuExp.Clear ();
		for (var i = 0; i < chikuExpressions.Length; i++) {
			chikuExp.Add (chikuExpressions [i].name.ToLower (), chikuExpressions [i]);
		}

		shape = StoryPicker.getInstance().ReadStory("m3carkiss",0,0,"native");
		Debug.Log ("current shape==="+shape.getCurrentShape());
		// Only a Dialogue carries a voice-over; the indexer throws KeyNotFoundException if that
		// name is not the name of a clip in clips.
		if(shape.getCurrentShape().GetType() == typeof(Dialogue))
		{
			lenght = clipsDictionary [((Dialogue)shape.getCurrentShape()).getVoiceOver ()];
		}
       // The first job gets the start shape's own time; setReadNextShape registers the same
       // callback that the constructor already received.
       job j1 = new job(shape, shape.getCurrentShape().GetTime(), new job.ReadNextShape(readNextShapeFromJob), true,lenght, clipsDictionary);
       j1.setReadNextShape(new job.ReadNextShape(readNextShapeFromJob));
       StartGame.instance.jobsList.Add(j1);
    }
	public void configureChat(string chatId, shapeHandler chat)
	{
	}

	void Update () {

		// While paused, reset stays raised, so the pending shape is handled on the first unpaused
		// frame.
		if (reset && startMissions.isPauseEnable == false) {



			// GetType() == typeof compares exact types, so an instance of a subclass of these
			// shapes matches no branch and is dropped when reset is cleared.
			if (nextShape.GetType () == typeof(Decision)) {

				clearChatObjects ();
				isDecisionReceive = true;

				receiveDecieson (nextShape);

				Debug.Log ("Decision====");
				
			} else if (nextShape.GetType () == typeof(GameOver)) {

				GameOver ();
				Debug.Log ("GameOver====" + nextShape.GetText ());

			} else if (nextShape.GetType () == typeof(GameWin)) {

				Debug.Log ("GameWin====" + nextShape.GetText ());
				GameWin ();

			} else if (nextShape.GetType () == typeof(Dialogue)) {
            

                clearChatObjects();
                // Spot mapping looks like "s4:Name,s6:Name"; s4 sets Mellerex's expression and s6
                // sets Chiku's.
                string[] mappings=((Dialogue)nextShape).getSpotMappingId().Split(',');
				string mapping = null;
				string mellerexExpression = null;
				string[] parts = null;
				string ChikuExpression = null;



				for (int i = 0; i < mappings.Length; i++) {
					

					// A single entry defaults Mellerex to a normal glance, and an s4 entry later in
					// the loop still overrides it.
					if (mappings.Length == 1) {
						mellerexExpression="Mellerex_NormalGlance";
					}

					mapping = mappings [i];
					parts = mapping.Split (':');
					// Example: "s4:A,s6:B" gives mellerexExpression "A" and ChikuExpression "B";
					// prefixes other than s4 and s6 are ignored, and an entry without ':' throws
					// on parts[1].
					switch (parts [0]) {
					case "s4":
						mellerexExpression = parts [1];
						break;
					case "s6":
						ChikuExpression = parts [1];
						break;
					


					}

				}



				// The spot id picks the speaker; any other id shows no bubble, but the expressions
				// below still change.
				string id = ((Dialogue)nextShape).getSpotId ();

				if (id != null) {

				
					if (id.Equals ("s4_msg")) {


						recieveMellerex (((Dialogue)nextShape).GetText (), mellerexExpression, id,((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape) .getVoiceOver());


					} else if (id.Equals ("s6_msg")) {


						recieveChiku (nextShape.GetText (), ChikuExpression, id, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape) .getVoiceOver());

					} 
				}

				// A null name leaves that character's expression alone, but the call still
				// re-activates both characters and hides the kiss object.
				changeExpressions(mellerexExpression,ChikuExpression,null,null);


			


			} else if (nextShape.GetType () == typeof(Timer)) {

			} else if (nextShape.GetType () == typeof(PrizeDeductor)) {

				Debug.Log ("PrizeDeductor====" + nextShape.GetText ());

			} else if (nextShape.GetType () == typeof(CharacterTransition)) {

				Debug.Log ("CharacterTransition====" + nextShape.GetText ());

				receiveCharacterTransition (((CharacterTransition)nextShape).getCharId (),((CharacterTransition)nextShape).getDestSpot ());


			} else if (nextShape.GetType () == typeof(PropsChanger)) {
				Debug.Log ("PropsChanger====" + nextShape.GetText ());

			} else if (nextShape.GetType () == typeof(SoundEffect)) {



				recieveSoundSfx(((SoundEffect)nextShape).getFileName(),((SoundEffect)nextShape).getAction(),((SoundEffect)nextShape).isInLoop());


				Debug.Log ("SoundEffect====" + nextShape.GetText ());

        	} else if (nextShape.GetType () == typeof(RectSceneChanger)) {

				Debug.Log ("rectscenechagaer====" + nextShape.GetText ());

				
				receiveScenChanger (nextShape.GetText ());
				

			}else if (nextShape.GetType () == typeof(RectGift)) {
				
				Debug.Log ("RectGift====");
				receivegift (nextShape);


			}else if (nextShape.GetType () == typeof(ClearSpot)) {
				
				Debug.Log ("Characterspot====");
				recieveclearSpot (((ClearSpot)nextShape).getSpotMapping());


			}else if (nextShape.GetType () == typeof(BgSelector)) {

				Debug.Log ("BgSelector====");
				receiveBgSelector (((BgSelector)nextShape).getBgName(),((BgSelector)nextShape).getSpotMapping(),((BgSelector)nextShape).isReset());



			}else if (nextShape.GetType () == typeof(RectConditionalChooser)) {

				Debug.Log ("RectConditionalChooser====");
				receiveConditional();



			}
           
		





			// Cleared only after the dispatch, so a job queued by a handler can raise the flag
			// again through the callback.
			reset = false;

		}

		// Panning runs every frame whether or not the game is paused.
		if(isDecisionReceive)
		{ 
			panOut ();
		}
		if(isDecisionSelected)
		{ 
			panIn ();
		}



	}


	/// <summary>
	/// Vector2.Lerp clamps t to 1, so each call shifts both offsets, and with them the whole rect,
	/// up by exactly 10 units. Starting from y = 0, 26 calls reach 260; the next call sees y &gt;
	/// 250 and clears isDecisionReceive.
	/// </summary>
	public void panOut()
	{
		if(Bg.anchoredPosition.y > 250)
		{
			isDecisionReceive = false;
			return;
		}

		Bg.offsetMin = Vector2.Lerp(Bg.offsetMin, Bg.offsetMin+new Vector2(0,10), 10);
		Bg.offsetMax = Vector2.Lerp(Bg.offsetMax, Bg.offsetMax+new Vector2(0,10), 10);
	}
	/// <summary>
	/// Moves the rect down 10 units per call until y is below 0. From 260 it takes 27 calls to
	/// reach -10; the call after that clears isDecisionSelected.
	/// </summary>
	public void panIn()
	{
		if(Bg.anchoredPosition.y < 0)
		{
			isDecisionSelected = false;
			return;
		}

		Bg.offsetMin = Vector2.Lerp(Bg.offsetMin, Bg.offsetMin+new Vector2(0,-10), 10);
		Bg.offsetMax = Vector2.Lerp(Bg.offsetMax, Bg.offsetMax+new Vector2(0,-10), 10);
	}

	/// <summary>
	/// Reads the dictionaries by keys 0..n-1 built in OnEnable, so it must not run before OnEnable.
	/// </summary>
	public void clearChatObjects()
	{
		for (int i = 0; i < mellerexBubbles.Length; i++) {
			mellerexBubblesDictonary [i].SetActive (false);
		}


		for (int i = 0; i < chikuBubbles.Length; i++) {
			chikuBubblesDictonary [i].SetActive (false);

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
	/// The pan flag is raised and the story advanced before the option panel is hidden and its
	/// buttons destroyed.
	/// </summary>
	public void send()
	{
		isDecisionSelected = true;
		setnextShpeFromDecieson();

	
		optionRect.SetActive(false);
		removePrevDecisions ();
	}

	/// <summary>
	/// Follows the chosen node's out connector to a shape id and looks it up in the substory. A
	/// single-element RectSceneShape reached from a Decision gets a job timed by that connector and
	/// returns early. Every other target falls through to a job with zero delay.
	/// </summary>
	public void setnextShpeFromDecieson()
	{
		Decision decision = (Decision)nextShape;
		ArrayList nodes = decision.GetDecisionNodes();
		DecisionNode node = (DecisionNode) nodes[selectedIndex];
		int targetId = node.GetOutConnector().GetConnectedInConnectorID();
		prevshape = nextShape;
		nextShape=findShape(targetId);
		// If no shape has the target id, the handler keeps its current shape, and a job is still
		// queued below.
		if(nextShape != null)
        {

            if (nextShape.GetType() == typeof(RectSceneShape))
            {
                
				if (((RectSceneShape)nextShape).size()==1)
                {
                    shape.setCurrentShape(nextShape);
                    shape.setParentShape(null);
                    
                    if(prevshape.GetType()== typeof(Decision))
                    {
                        job.ReadNextShape functionToBeCalledAfterThread1 = new job.ReadNextShape(readNextShapeFromJob);
						job j1New = new job(shape, node.GetOutConnector().GetTime(), functionToBeCalledAfterThread1, true,lenght, clipsDictionary);
						StartGame.instance.jobsList.Add(j1New);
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

		if(shape.getCurrentShape().GetType() == typeof(Dialogue))
		{
			lenght = clipsDictionary [((Dialogue)shape.getCurrentShape()).getVoiceOver ()];
		}
        job.ReadNextShape functionToBeCalledAfterThread = new job.ReadNextShape(readNextShapeFromJob);
        job j1 = new job(shape,0, functionToBeCalledAfterThread, true,lenght,clipsDictionary);
        StartGame.instance.jobsList.Add(j1);
}

	/// <summary>
	/// Invoke finds the method by its string name, so the string must match scenechangerLoading
	/// exactly; the story moves on 3 seconds later.
	/// </summary>
	public void setnextShpeFromSceneChanger()
	{
		
		Invoke("scenechangerLoading",3f);

	}

	/// <summary>
	/// Acts only if nextShape is still a RectSceneChanger when the delay ends; otherwise no job is
	/// queued.
	/// </summary>
	public void  scenechangerLoading()
	{

		if(nextShape.GetType()==typeof(RectSceneChanger))
		{
			RectSceneChanger changer = (RectSceneChanger)nextShape;


			int targetId = changer.getOutConnector().GetConnectedInConnectorID();

			nextShape=findShape(targetId);
			if(nextShape != null)
			{
				shape.setCurrentShape(nextShape);
				shape.setParentShape(null);

			}

			if(shape.getCurrentShape().GetType() == typeof(Dialogue))
			{
				lenght = clipsDictionary [((Dialogue)shape.getCurrentShape()).getVoiceOver ()];
			}
			job.ReadNextShape functionToBeCalledAfterThread = new job.ReadNextShape(readNextShapeFromJob);
			job j1 = new job(shape, shape.getCurrentShape().GetTime(), functionToBeCalledAfterThread, true,lenght,clipsDictionary);
			StartGame.instance.jobsList.Add(j1);

		}

	}

	/// <summary>
	/// GameObject.Destroy takes effect at the end of the frame, so childCount stays fixed during
	/// the loop and every child is visited by index.
	/// </summary>
	public void removePrevDecisions()
	{

		for (int i = 0; i < optionContainer.transform.childCount; i++) {
			GameObject.Destroy (optionContainer.transform.GetChild (i).gameObject);
		}

	}


	/// <summary>
	/// Linear scan of the substory's scenes that returns the first element with a matching id, or
	/// null if none matches.
	/// </summary>
	public APShapeElement findShape(int id)
	{
		SubStory subStory = shape.getSubstories();
		ArrayList scenes = subStory.GetScenes();
		for(int i = 0 ;i<scenes.Count;i++)
		{
			APShapeElement element = (APShapeElement)scenes[i];
			
			if(element.GetId() == id)
			{
				
				return element;
			}
			
		}
		return null;
	}

	public void GameOver()
	{
		clearChatObjects ();
        HeyzapController.instance.ShowIntertialAds();
        flurryAdapter.Instance.eventFlurry("Level 3 loss");
        gameOverobj.SetActive (true);

	}

	public void GameWin()
	{
		clearChatObjects ();

        // With a default of 0, the achievement unlocks when no fail count has been stored or the
        // stored count is 0.
        if (PlayerPrefs.GetInt("m3failcount", 0).Equals(0))
        {
            PlayGameServices.instance.UnlockAchievement(PlayGameServices.instance.i_dont_like_speed_breakers);
        }
            HeyzapController.instance.ShowIntertialAds();
            flurryAdapter.Instance.eventFlurry("Level 3 win");
            gameWinobj.SetActive(true);

	}
	public void clickContinueGamewin()
    {
        Application.LoadLevel("mingameScene");
    }

	/// <summary>
	/// Only "carkiss" and "kiss" queue the next job, with zero delay; any other name queues
	/// nothing. spot and isreset are not read. For "kiss", both characters are replaced by the
	/// combined kiss object and the last clip in clips plays.
	/// </summary>
	public void receiveBgSelector(string bgname,string spot,bool isreset)
	{
		if (bgname.Equals ("carkiss")) {
			job.ReadNextShape functionToBeCalledAfterThread = new job.ReadNextShape(readNextShapeFromJob);
			job j1 = new job(shape, 0, functionToBeCalledAfterThread, true,0f,clipsDictionary);
			StartGame.instance.jobsList.Add (j1);
		} else if (bgname.Equals ("kiss")) {
			
			mellerex.SetActive (false);
			Chiku.SetActive (false);
			mellerexChikuKissObject.SetActive (true);
			audio.PlayOneShot (clips[clips.Length -1]);
			job.ReadNextShape functionToBeCalledAfterThread = new job.ReadNextShape(readNextShapeFromJob);
			job j1 = new job(shape, 0, functionToBeCalledAfterThread, true,0f,clipsDictionary);
			StartGame.instance.jobsList.Add (j1);
		}
	}

	/// <summary>
	/// int.Parse throws on a non-numeric prize. The value is also written into a Text found by
	/// child path under the purchase object. Out connector 0 is taken when currency is short and
	/// connector 1 otherwise, with -1 meaning not connected. Example: prize "50" with 30 currency
	/// takes connector 0, and with 50 currency takes connector 1. If there is no target, the
	/// current shape is left unchanged, and a zero-delay job is queued either way.
	/// </summary>
	public void receiveConditional()
	{
		string prize = ((RectConditionalChooser)nextShape).getPrize();
		conditionlValue = int.Parse(prize);
		Debug.Log ("conditionlValue =="+ conditionlValue);
		StartGame.instance.objInappPurchase.transform.GetChild (1).GetChild (1).GetComponent<Text> ().text = conditionlValue + string.Empty;
		int value = int.Parse(prize);

		OutConnector[] outConnectors = ((RectConditionalChooser)nextShape).getAllOutConnections();
		



			if(StartGame.totalCurrency < value)
			{
				if(outConnectors[0].GetConnectedInConnectorID() != -1)
				{
					 APShapeElement newNextShape = findShape(outConnectors[0].GetConnectedInConnectorID());
					 if(newNextShape != null)
					 {
							shape.setCurrentShape(newNextShape);
							shape.setParentShape(null);
					}
				}


			}
			else
			{
				if(outConnectors[1].GetConnectedInConnectorID() != -1)
				{
					 APShapeElement newNextShape = findShape(outConnectors[1].GetConnectedInConnectorID());
					 if(newNextShape != null)
					 {
							shape.setCurrentShape(newNextShape);
							shape.setParentShape(null);
					}
				}
			}


		

		job.ReadNextShape functionToBeCalledAfterThread = new job.ReadNextShape(readNextShapeFromJob);
		job j1 = new job(shape,0, functionToBeCalledAfterThread, true,0f,clipsDictionary);
		StartGame.instance.jobsList.Add(j1);
	}

	/// <summary>
	/// Only clears the bubbles; the destination branches are empty and name is not read.
	/// </summary>
	public void receiveCharacterTransition(string name, string destvalue)
	{
		clearChatObjects ();

		if (destvalue != null) {
			
			if (destvalue.Equals ("dest2")) {
			}else if (destvalue.Equals ("dest1")) {
			}else if (destvalue.Equals ("dest3_Mellerex")) {
			}
		}
	}

	/// <summary>
	/// The while loop completes within a single call, so the character jumps rather than animates.
	/// From x = 0 it takes about 5400 steps of 0.1. The object is hidden only if the last step
	/// lands strictly below -540.
	/// </summary>
	public void recieveclearSpot(string spotID)
	{
		if (spotID.Equals ("spot1")) {
			Vector3 pos = mellerex.transform.localPosition;

			while (pos.x > -540) {
				pos.x -= 0.1f;
				mellerex.transform.localPosition = pos;
			}
			if (pos.x < -540) {
				// Only hidden, so changeExpressions can show the same object again.
				mellerex.SetActive (false);
			}
		}

		Debug.Log ("width ==="+ Screen.width);
	}

	public void recieveSoundSfx(string filename,int action,bool isInloop)
	{
	}

	public void receivegift(APShapeElement nextshape)
	{
	}

	/// <summary>
	/// istrue is public and is not reset in OnEnable, so only the first call after it becomes true
	/// passes scene, myColor, 0.5, atexture and the shape's text to Initiate.Fade.
	/// </summary>
	public void receiveScenChanger(string text)
	{
		
			if (!istrue) {
				istrue = true;
				Initiate.Fade (scene, myColor, 0.5f, atexture, text);
			}

	}






	/// <summary>
	/// Each node gets a copy of OptionObj[0] under optionContainer. The scale is reset because
	/// assigning transform.parent keeps the world scale, not the local one. The index given to each
	/// option is its position in nodes, the same index setnextShpeFromDecieson reads back.
	/// </summary>
	public void receiveDecieson(APShapeElement nexshape)
	{

		

		Decision decision = (Decision)nexshape;
		ArrayList nodes = decision.GetDecisionNodes();
		decisionObjects = new GameObject[ nodes.Count * 2];
		optionRect.SetActive (true);
		int index=0;

		foreach (DecisionNode node in nodes)
		{
			string name = node.GetText();
			GameObject opObject = Instantiate(OptionObj[0]);
			opObject.SetActive (true);
			opObject.transform.parent = optionContainer.transform;
			opObject.transform.localScale = Vector3.one;
			opObject.transform.GetChild (0).GetComponent<Text> ().text = name;
			opObject.transform.GetComponent<options> ().setText (name);
			opObject.transform.GetComponent<options> ().setIndex (index++);
		}

	}
	void screenPaning () {
		
	}
	/// <summary>
	/// The 0.02-second wait lets the layout give optionRect a height before that height is used as
	/// its anchored y.
	/// </summary>
	System.Collections.IEnumerator SetOption()
	{
		yield return new WaitForSeconds(0.02f);
		float optionRectHeight = optionRect.GetComponent<RectTransform> ().rect.height;

		optionRect.GetComponent<RectTransform> ().anchoredPosition =
			new Vector2 (0, optionRectHeight);

		}

	/// <summary>
	/// Drops the last four characters so that "line1.wav" becomes "line1", because Resources.Load
	/// paths carry no extension; a voice-over shorter than four characters throws. If nothing loads
	/// as an AudioClip, no sound plays but the bubble still shows. A type with no matching bubble
	/// key throws. The Text sits at child path 0/1/0.
	/// </summary>
	public void recieveMellerex(string str,string spotmapping,string spotid,int type,string voiceover){




		if(voiceover != null)
		{
			voiceover = voiceover.Substring(0, voiceover.Length - 4);
		}


		audio.clip = Resources.Load ("sounds/m3car/" + voiceover) as AudioClip;
		if (audio.clip != null) {
			audio.Play ();
		}
		mellerexBubblesDictonary [type].SetActive (true);
		mellerexBubblesDictonary [type].transform.GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text = str;

	}


	/// <summary>
	/// Same steps as recieveMellerex, using Chiku's bubbles.
	/// </summary>
	public void recieveChiku(string str,string spotmapping,string spotid,int type,string voiceover){




		if(voiceover != null)
		{
			voiceover = voiceover.Substring(0, voiceover.Length - 4);
		}


		audio.clip = Resources.Load ("sounds/m3car/" + voiceover) as AudioClip;
		if (audio.clip != null) {
			audio.Play ();
		}
		chikuBubblesDictonary [type].SetActive (true);
		chikuBubblesDictonary [type].transform.GetChild (0).GetChild (1).GetChild (0).GetComponent<Text> ().text = str;

	}





	/// <summary>
	/// For each non-empty name, every expression of that character is hidden before the lowercased
	/// match is shown; a name with no match throws KeyNotFoundException after everything is already
	/// hidden.
	/// </summary>
	public void changeExpressions(string mellerexEx = "", string chikuEx = "", string policeEx="", string chakkaEx="")
	{
		if (!mellerex.activeSelf) {
			mellerex.SetActive (true);
		}
		if (!Chiku.activeSelf) {
			Chiku.SetActive (true);
		}
		if (mellerexChikuKissObject.activeSelf) {
			mellerexChikuKissObject.SetActive (false);
		}
		if(!string.IsNullOrEmpty(mellerexEx))
		{
			mellerexEx = mellerexEx.ToLower ();
			for (int i = 0; i < mellerexExpressions.Length; i++) {
				mellerexExpressions [i].SetActive (false);
			}
			mellerexExp [mellerexEx].SetActive (true);
			
		}
		if(!string.IsNullOrEmpty(chikuEx))
		{
			chikuEx = chikuEx.ToLower ();
			for (int i = 0; i < chikuExpressions.Length; i++) {
				chikuExpressions [i].SetActive (false);
			}
			chikuExp [chikuEx].SetActive (true);
			
		}

	}

	void SetScrollRect()
	{
	}
	/// <summary>
	/// Only stores the shapes and raises the flag; all scene work waits for Update's next unpaused
	/// frame.
	/// </summary>
	public void  readNextShapeFromJob (shapeHandler chat) {

		


		nextShape = chat.getCurrentShape();
		parentShape = chat.getParentShape();
		reset = true; 




	}
	public void clickOnReplayGameOver()
	{
		Application.LoadLevel("mingameScene");
	}
	/// <summary>
	/// Ignored while settings are open, before any shape has arrived, and during scene-changer,
	/// background, game-over and game-win shapes; otherwise it toggles the panel together with both
	/// pause flags.
	/// </summary>
	public void pauseGame()
	{
		if (startMissions.instance.isSettingClicked == false) {


			if (nextShape == null) {
				return;
			}

			if (((nextShape.GetType () == typeof(RectSceneChanger)) || (nextShape.GetType () == typeof(BgSelector))
				|| (nextShape.GetType () == typeof(GameOver)) || (nextShape.GetType () == typeof(GameWin)))) {
				return;
			}




			if (pauseGameobj.activeSelf) {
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


	/// <summary>
	/// Mirrors pauseGame for the settings panel, but it is blocked only by scene-changer and
	/// background-selector shapes, not by game over or win.
	/// </summary>
	public void ClickSettingIcon()
	{
	
		if (startMissions.instance.isPauseClicked == false) {
			

			if (nextShape == null) {
				return;
			}

			if (((nextShape.GetType () == typeof(RectSceneChanger)) || (nextShape.GetType () == typeof(BgSelector))
				)) {
				return;
			}
		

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

/*
 * Drives one story room scene. A job added to StartGame's job list calls readNextShapeFromJob when
 * the current story shape is due; that callback stores the shape and sets reset. The next Update
 * then dispatches the shape by its exact type, showing dialogue bubbles and expressions, decision
 * options, gifts, scene fades or the win and lose panels. For a decision, the background pans up;
 * send then follows the chosen node's connector, pans back down and queues a new job, so the loop
 * continues. scenechangerLoading, run three seconds after setnextShpeFromSceneChanger, follows a
 * scene changer's connector the same way, and dispatch waits while startMissions.isPauseEnable is
 * set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class handlerRoom : MonoBehaviour
{
	public const int mellerexIndex = 0;
	public const int chikuIndex = 1;
	public Texture atexture;
	public GameObject settingGameobj;
	public GameObject pauseGameobj;
	public GameObject gameOverobj;
	public GameObject gameWinobj;
	public RectTransform Bg;
	public RectTransform tables;
	public RectTransform tableBar;
	float top;
	float bottom;
	public GameObject phoneBubbles;
	/// <summary>
	/// Speech bubble objects indexed by a dialogue's type number; recieveMellerex and
	/// recievePhoneMsg activate the one at that index.
	/// </summary>
	public GameObject[] mellerexBubbles;
	private Dictionary<int, GameObject> mellerexBubblesDictonary;
	public GameObject[] mellerexExpressions;
	/// <summary>
	/// Expression objects keyed by their lower-case object name, filled in OnEnable and looked up
	/// by changeExpressions.
	/// </summary>
	private Dictionary<String, GameObject> mellerexExp;
	public static bool isPause = false;
	public bool fromReadAfterFader;
	public string scene;
	public Color myColor;
	public Animator anim;
	public GameObject giftBoxheader, giftObj, giftBox,fade;
	public GameObject sceneChanger, SendObj, RecieveObj, mellerex, Chiku;
	public StoryPicker stropick;
	APShapeElement nextShape;
	APShapeElement parentShape;
	shapeHandler cuureshape;
	public GameObject[] OptionObj;
	public GameObject optionRect, optionContainer;
	/// <summary>
	/// Set in OnEnable, so it points at the most recently enabled room.
	/// </summary>
	public static handlerRoom Instance;
	public AudioSource audio;
	public AudioSource audioBg, audioSfx;
	public AudioClip[] clips;
	/// <summary>
	/// Maps each clip's name to its length in seconds; jobs receive it and dialogue voice-over
	/// names are looked up in it.
	/// </summary>
	private Dictionary<String, float> clipsDictionary;
	shapeHandler shape;
	/// <summary>
	/// Voice-over length of the last Dialogue that became current; when a non-dialogue shape is
	/// scheduled, the previous value is passed to the job unchanged.
	/// </summary>
	float lenght = 0;
	/// <summary>
	/// Set by readNextShapeFromJob and cleared after Update has dispatched nextShape, so each
	/// arriving shape is handled once.
	/// </summary>
	bool reset;
	/// <summary>
	/// While set, Update calls panOut every frame until the background passes its upper bound.
	/// </summary>
	bool isDecisionReceive;
	/// <summary>
	/// While set, Update calls panIn every frame until the background drops below its lower bound.
	/// </summary>
	bool isDecisionSelected;

	string selectedText;
	/// <summary>
	/// Index of the chosen decision option; -1 until an option calls setSelectedOption, and
	/// setnextShpeFromDecieson would fail indexing with it.
	/// </summary>
	int selectedIndex = -1;
	APShapeElement prevshape;
    public bool isfader, istrue;
	GameObject[] decisionObjects;

	void Start()
	{

	}

	void OnDisable()
	{
		// Only sources that have a clip assigned are stopped.
		if (audioBg.clip != null)
		{
			audioBg.Stop();
		}
		if (audio.clip != null)
		{
			audio.Stop();
		}
	}

	void OnEnable()
	{
        pauseGameobj.SetActive(false);
        settingGameobj.SetActive(false);
        gameOverobj.SetActive(false);
        gameWinobj.SetActive(false);
        Instance = this;
        fromReadAfterFader = false;
        istrue = false;
        reset = false;
		// The dictionaries are rebuilt on every enable. Add throws on a duplicate clip name or a
		// duplicate lower-case expression name.
		clipsDictionary = new Dictionary<string, float>();
		clipsDictionary.Clear();
		for (int i = 0; i < clips.Length; i++)
		{
			clipsDictionary.Add(clips[i].name, clips[i].length);
		}

		mellerexBubblesDictonary = new Dictionary<int, GameObject>();
		mellerexBubblesDictonary.Clear();
		for (int i = 0; i < mellerexBubbles.Length; i++)
		{
			mellerexBubblesDictonary.Add(i, mellerexBubbles[i]);
		}
		mellerexExp = new Dictionary<string, GameObject>();
		mellerexExp.Clear();
		for (int i = 0; i < mellerexExpressions.Length; i++)
		{
			mellerexExp.Add(mellerexExpressions[i].name.ToLower(), mellerexExpressions[i]);
		}
		{
			// The shape handler comes from Overhandler while the restaurant-over object is active,
			// otherwise from ChatHandler.
			shape = StartGame.instance.ObjrestaurentOver.activeSelf ? Overhandler.Instance.shape : ChatHandler.Instance.shape;
			Debug.Log("current shape===" + shape.getCurrentShape());
			if (shape.getCurrentShape().GetType() == typeof(Dialogue))
			{
				// The voice-over string is used as the key unchanged, so it must equal a clip name
				// in clips or the lookup throws.
				lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
			}

			// The job calls readNextShapeFromJob when the current shape's time has passed, which
			// sets reset so Update dispatches the next shape.
			job firstJob = new job(shape, shape.getCurrentShape().GetTime(), readNextShapeFromJob, true, lenght, clipsDictionary);
			firstJob.setReadNextShape(readNextShapeFromJob);
			StartGame.instance.jobsList.Add(firstJob);
		}
	}

	public void configureChat(string chatId, shapeHandler chat)
	{

	}


	void Update()
	{
		// While paused, reset stays set, so the pending shape is dispatched on the first frame
		// after the pause ends.
		if (reset && !startMissions.isPauseEnable )
		{
			// Types are compared exactly with typeof, so a subclass of any of these shape types
			// matches no branch.
			if (nextShape.GetType() == typeof(Decision))
			{
				 clearChatObjects();
				isDecisionReceive = true;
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
				Debug.Log("GameWin====" + nextShape.GetText());
				GameWin();
			}
			else if (nextShape.GetType() == typeof(Dialogue))
			{
				 clearChatObjects();
				// The mapping is comma separated, each part of the form x:expression. For example
				// "a:Happy,b:Sad" gives mellerexExpression "Happy" and chikuExpression "Sad". With
				// a single part, chikuExpression defaults to "Chiku_Normal". Every part needs a
				// colon, or indexing [1] throws.
				string[] mapping = ((Dialogue)nextShape).getSpotMappingId().Split(',');
				string mellerexMapping = null;
				string charackterMapping = null;
				string[] anMapping = null;
				string mellerexExpression = null;
				string[] chMapping = null;
				string chikuExpression = null;
				for (int i = 0; i < mapping.Length; i++)
				{
					if (mapping.Length == 1)
					{
						chikuExpression = "Chiku_Normal";
					}
					switch (i)
					{
						case 0:
							mellerexMapping = mapping[i];
							anMapping = mellerexMapping.Split(':');
							mellerexExpression = anMapping[1];
							break;
						case 1:
							charackterMapping = mapping[i];
							chMapping = charackterMapping.Split(':');
							chikuExpression = chMapping[1];
							break;
					}
				}

				string spotId = ((Dialogue)nextShape).getSpotId();
				// Only these three spot ids show a message; any other id still changes the
				// expressions below.
				if (spotId != null)
				{
					if (spotId.Equals("s4_msg"))
					{
						recieveMellerex(((Dialogue)nextShape).GetText(), mellerexExpression, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
					}
					else if (spotId.Equals("s5_msg"))
					{
						recieveChiku(nextShape.GetText(), chikuExpression, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
					}
					else if (spotId.Equals("s8_msg"))
					{
						recievePhoneMsg(nextShape.GetText(), chikuExpression, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
					}
				}
				// mellerexExpression must name an entry of mellerexExpressions (matched lower-case), or
				// the lookup in changeExpressions throws; an empty mapping string leaves it null
				// and ToLower throws.
				changeExpressions(mellerexExpression, chikuExpression);
			}
			else if (nextShape.GetType() == typeof(Timer))
			{

			}
			else if (nextShape.GetType() == typeof(PrizeDeductor))
			{
				Debug.Log("PrizeDeductor====" + nextShape.GetText());
			}
			else if (nextShape.GetType() == typeof(CharacterTransition))
			{
				Debug.Log("CharacterTransition====" + nextShape.GetText());
			}
			else if (nextShape.GetType() == typeof(PropsChanger))
			{
				Debug.Log("PropsChanger====" + nextShape.GetText());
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
			reset = false;
			// The fader flag from ChatHandler is moved onto this room and cleared there.
			if (ChatHandler.Instance != null && ChatHandler.Instance.fromReadAfterFader)
			{
				isfader = true;
				ChatHandler.Instance.fromReadAfterFader = false;
			}

		}
		if (isDecisionReceive)
		{
			panOut();
		}
		if (isDecisionSelected)
		{
			panIn();
		}
	}

	public void panOut()
	{
		Debug.Log(Bg.anchoredPosition.y);
		// Bg moves 10 units per call. Starting at y = 160, 24 calls bring it to 400, which is
		// above 395, and the next frame stops the pan.
		if (Bg.anchoredPosition.y > 395)
		{
			isDecisionReceive = false;
			return;
		}
		// Vector2.Lerp clamps t to 1, so each line adds the full step. Shifting offsetMin and
		// offsetMax by the same amount moves the rect without resizing it, and tables (12) and
		// tableBar (20) move faster than Bg (10).
		Bg.offsetMin = Vector2.Lerp(Bg.offsetMin, Bg.offsetMin + new Vector2(0, 10), 10f);
		Bg.offsetMax = Vector2.Lerp(Bg.offsetMax, Bg.offsetMax + new Vector2(0, 10), 10f);
		tables.offsetMin = Vector2.Lerp(tables.offsetMin, tables.offsetMin + new Vector2(0, 12), 10f);
		tables.offsetMax = Vector2.Lerp(tables.offsetMax, tables.offsetMax + new Vector2(0, 12), 10f);
		tableBar.offsetMin = Vector2.Lerp(tableBar.offsetMin, tableBar.offsetMin + new Vector2(0, 20), 20f);
		tableBar.offsetMax = Vector2.Lerp(tableBar.offsetMax, tableBar.offsetMax + new Vector2(0, 20), 20f);
	}
	public void panIn()
	{
		Debug.Log(Bg.anchoredPosition.y);
		// Mirror of panOut. Starting at y = 400, 25 calls of -10 reach 150, below 160, and the pan
		// ends.
		if (Bg.anchoredPosition.y < 160)
		{
			isDecisionSelected = false;
			return;
		}
		Bg.offsetMin = Vector2.Lerp(Bg.offsetMin, Bg.offsetMin + new Vector2(0, -10), 10f);
		Bg.offsetMax = Vector2.Lerp(Bg.offsetMax, Bg.offsetMax + new Vector2(0, -10), 10f);
		tables.offsetMin = Vector2.Lerp(tables.offsetMin, tables.offsetMin + new Vector2(0, -12), 10f);
		tables.offsetMax = Vector2.Lerp(tables.offsetMax, tables.offsetMax + new Vector2(0, -12), 10f);
		tableBar.offsetMin = Vector2.Lerp(tableBar.offsetMin, tableBar.offsetMin + new Vector2(0, -20), 20f);
		tableBar.offsetMax = Vector2.Lerp(tableBar.offsetMax, tableBar.offsetMax + new Vector2(0, -20), 20f);
	}

	public void clearChatObjects()
	{
		// Hides every speech bubble before a new dialogue or decision is shown.
		for (int i = 0; i < mellerexBubbles.Length; i++)
		{
			mellerexBubblesDictonary[i].SetActive(false);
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

	public void send()
	{
		// The order matters: the flag starts the pan back down, the next shape is resolved from
		// selectedIndex, and only then are the options hidden and destroyed.
		isDecisionSelected = true;
		setnextShpeFromDecieson();
		optionRect.SetActive(false);
		removePrevDecisions();

	}

	public void setnextShpeFromDecieson()
	{
		// nextShape is still the Decision shown by receiveDecieson, so this must run before
		// anything replaces it.
		Decision decision = (Decision)nextShape;
		System.Collections.ArrayList nodes = decision.GetDecisionNodes();
		DecisionNode node = (DecisionNode)nodes[selectedIndex];
		int nextId = node.GetOutConnector().GetConnectedInConnectorID();
		// prevshape always holds the Decision cast above, so the prevshape check below always
		// holds and a one-element scene shape is scheduled with the connector's own time.
		prevshape = nextShape;
		nextShape = findShape(nextId);
		// If no shape has the target id, the current shape is left as it was and a job is still
		// queued for it.
		if (nextShape != null)
		{
			if (nextShape.GetType() == typeof(RectSceneShape))
			{
				if (((RectSceneShape)nextShape).size() == 1)
				{
					shape.setCurrentShape(nextShape);
					shape.setParentShape(null);

					if (prevshape.GetType() == typeof(Decision))
					{
						job.ReadNextShape sceneReadNext = readNextShapeFromJob;
						job sceneJob = new job(shape, node.GetOutConnector().GetTime(), sceneReadNext, true, lenght, clipsDictionary);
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

		if (shape.getCurrentShape().GetType() == typeof(Dialogue))
		{
			lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];

		}
		job.ReadNextShape readNext = readNextShapeFromJob;
		// Queued with zero delay, so the shape reached through the option is read as soon as the
		// job list runs.
		job nextJob = new job(shape, 0, readNext, true, lenght, clipsDictionary);
		StartGame.instance.jobsList.Add(nextJob);
	}

	public void setnextShpeFromSceneChanger()
	{
		// Invoke calls the method by name, so renaming scenechangerLoading silently stops the
		// call.
		Invoke("scenechangerLoading", 3);
	}

	public void scenechangerLoading()
	{
		// Does nothing if another shape replaced nextShape during the three second delay.
		if (nextShape.GetType() == typeof(RectSceneChanger))
		{
			RectSceneChanger changer = (RectSceneChanger)nextShape;
			int nextId = changer.getOutConnector().GetConnectedInConnectorID();
			nextShape = findShape(nextId);
			if (nextShape != null)
			{
				shape.setCurrentShape(nextShape);
				shape.setParentShape(null);
			}
			if (shape.getCurrentShape().GetType() == typeof(Dialogue))
			{
				lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
			}

			job.ReadNextShape readNext = readNextShapeFromJob;
			// Unlike the decision path, this job waits for the new shape's own time.
			job nextJob = new job(shape, shape.getCurrentShape().GetTime(), readNext, true, lenght, clipsDictionary);
			StartGame.instance.jobsList.Add(nextJob);
		}
	}

	public void removePrevDecisions()
	{
		for (int i = 0; i < optionContainer.transform.childCount; i++)
		{
			// Destroy takes effect after the current frame, so childCount and child indices stay
			// stable during the loop and every option is removed.
			GameObject.Destroy(optionContainer.transform.GetChild(i).gameObject);
		}
	}

	public APShapeElement findShape(int id)
	{
		// Linear search over the current substory's scenes by id; returns the first match or null.
		SubStory subSt = shape.getSubstories();
		System.Collections.ArrayList allScenes = subSt.GetScenes();
		for (int i = 0; i < allScenes.Count; i++)
		{
			APShapeElement element = (APShapeElement)allScenes[i];
			if (element.GetId() == id)
			{
				return element;
			}
		}
		return null;
	}

	public void GameOver()
	{
		// The fail count is persisted with PlayerPrefs, and GameWin reads it back.
		int failCount = PlayerPrefs.GetInt("m1failcount");
		PlayerPrefs.SetInt("m1failcount", ++failCount);
		PlayerPrefs.Save();
		HeyzapController.instance.ShowIntertialAds();
		flurryAdapter.Instance.eventFlurry("Level 1 loss");
		gameOverobj.SetActive(true);
	}

	public void GameWin()
	{
		// GetInt returns 0 for a missing key, so a win without any recorded loss unlocks the
		// achievement.
		if ((PlayerPrefs.GetInt("m1failcount")).Equals(0))
		{
			PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.ek_goli_shikari);
		}
		HeyzapController.instance.ShowIntertialAds();
		flurryAdapter.Instance.eventFlurry("Level 1 win");
		gameWinobj.SetActive(true);
		PlayerPrefs.SetInt("secondMissionUnlocked", 1);
	}

	public void clickContinueGamewin()
	{
		Application.LoadLevel("mingameScene");
	}

	public void receiveBgSelector(string bgname, string spot, bool isreset)
	{
	}

	public void recieveclearSpot(string spotID)
	{
		if (spotID.Equals("spot1"))
		{
			Vector3 pos = mellerex.transform.localPosition;
			// The loop finishes within this one call, so the character jumps rather than animates.
			// From x = 0 that is about 5400 steps of 0.1.
			while (pos.x > -540)
			{
				pos.x -= 0.1f;
				mellerex.transform.localPosition = pos;
			}
			if (pos.x < -540)
			{
				mellerex.SetActive(false);
				// After this, the mellerex field refers to a destroyed object.
				DestroyImmediate(mellerex);
			}
		}
		Debug.Log("width ===" + Screen.width);
	}

	public void recieveSoundSfx(string filename, int action, bool isInloop)
	{
	}

	public void receivegift(APShapeElement nextshape)
	{
		giftObj.SetActive(true);
		RectGift gift = (RectGift)nextshape;
		string[] icons = gift.getIcons();
		string[] prizes = gift.getPrizes();
		string[] texts = gift.getTexts();
		// One header clone per text. icons and prizes need at least as many entries as texts, and
		// a missing sprite under Resources/Images leaves the image with no sprite.
		for (int i = 0; i < texts.Length; i++)
		{
			GameObject go = Instantiate(giftBoxheader);
			go.SetActive(true);
			go.transform.GetChild(1).GetComponent<Text>().text = texts[i];
			go.transform.GetChild(2).GetComponent<Text>().text = prizes[i];
			Sprite sp = Resources.Load<Sprite>("Images/" + icons[i]);
			go.transform.GetChild(0).GetComponent<Image>().sprite = sp;
			// Assigning transform.parent keeps world scale, so localScale is reset to one
			// afterwards.
			go.transform.parent = giftBox.transform;
			go.transform.localScale = Vector3.one;
		}
	}

	public void receiveScenChanger(string text)
	{
		// istrue lets only the first scene change start a fade; OnEnable clears it for the next visit.
		if (!istrue){
			istrue=true;
		Initiate.Fade(scene, myColor, 0.5f, atexture, text);
		}
	}

	public void receiveDecieson(APShapeElement nexshape)
	{
		Decision decision = (Decision)nexshape;
		System.Collections.ArrayList nodes = decision.GetDecisionNodes();
		// Called with a Decision, which Update dispatches. Options follow the node list's order.
		decisionObjects=new GameObject[nodes.Count*2];
		optionRect.SetActive(true);
		int index = 0;
		foreach (DecisionNode dn in nodes)
		{
			string text = dn.GetText();
			GameObject go = Instantiate(OptionObj[0]);
			go.SetActive(true);
			go.transform.parent = optionContainer.transform;
			go.transform.localScale = Vector3.one;
			go.transform.GetChild(0).GetComponent<Text>().text = text;
			go.GetComponent<options>().setText(text);
			// The stored index is the node's position in GetDecisionNodes, the same position
			// setnextShpeFromDecieson reads with selectedIndex.
			go.GetComponent<options>().setIndex(index++);
		}
	}
	void screenPaning(){}

	IEnumerator SetOption()
	{
		// Reads the option rect's height only after a short wait, then places the rect at that
		// height.
		yield return new WaitForSeconds(0.02f);
		float optionRectHeight = optionRect.GetComponent<RectTransform>().rect.height;
		optionRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, optionRectHeight);
	}


	public void recieveMellerex(string str,string spotmapping,string spotid,int type, string voiceover)
	{
		if (voiceover != null)
		{
			// Drops the last four characters before loading, so "line.wav" loads
			// Resources/sounds/line. A null voiceover loads the bare sounds/ path, and the clip is
			// played only if one was found.
			voiceover = voiceover.Substring(0, voiceover.Length - 4);
		}
		audio.clip = Resources.Load<AudioClip>("sounds/" + voiceover);
		if (audio.clip != null)
		{
			audio.Play();
		}
		// The dialogue type picks the bubble, so it must be a valid index into mellerexBubbles.
		mellerexBubblesDictonary[type].SetActive(true);
		mellerexBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;
		// The text is matched by substring in order, and only the first matching branch unlocks an
		// achievement.
		if(str.Contains("5550100011"))
		{
			PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.mr_einstein);
		}
		else if(str.Contains("5550100012"))
		{
			PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.hello_dhobi_ghat);
		}
		else if(str.Contains("5550100021"))
		{
			PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.wrong_call_from_murder);
		}
		else if(str.Contains("5550100022"))
		{
			PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.dus_ka_20);
		}
		else if(str.Contains("5550100031"))
		{
			PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.rat_ki_rani);
		}
		else if(str.Contains("5550100032"))
		{
			PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.rinku_cable_wala);
		}
		else if(str.Contains("5550100041"))
		{
			PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.turn_mr_into_miss);
		}
		else if(str.Contains("5550100042"))
		{
			PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.hiv_aids_help_centre);
		}

	}

	public void recieveChiku(string str, string spotmapping, string spotid, int type, string voiceover)
	{
	}

	public void recievePhoneMsg(string str, string spotmapping, string spotid, int type, string voiceover)
	{

		if (voiceover != null)
		{
			voiceover = voiceover.Substring(0, voiceover.Length - 4);
		}
		audio.clip = Resources.Load<AudioClip>("sounds/" + voiceover);
		if (audio.clip != null)
		{
			audio.Play();
		}
		// Same bubble handling as recieveMellerex, without the achievement checks.
		mellerexBubblesDictonary[type].SetActive(true);
		mellerexBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;
	}

	public void changeExpressions(String anshulex, String chikuEx)
	{
		// Every expression is hidden and exactly one is shown. The name is lower-cased to match
		// the keys built in OnEnable.
		anshulex = anshulex.ToLower();

		for (int i = 0; i < mellerexExpressions.Length; i++)
		{
			mellerexExpressions[i].SetActive(false);
		}
		mellerexExp[anshulex].SetActive(true);
	}

	void SetScrollRect()
	{

	}

	/// <summary>
	/// Runs as the job callback. It only records the shapes and sets reset, leaving the visible
	/// work to the next Update.
	/// </summary>
	public void readNextShapeFromJob(shapeHandler chat)
	{
		nextShape = chat.getCurrentShape();
		parentShape = chat.getParentShape();
		reset = true;
	}

	public void clickOnReplayGameOver()
	{
		Application.LoadLevel("mingameScene");
	}
	public void pauseGame()
	{
		// Ignored while settings are open, before any shape has arrived, and while the pending
		// shape is a scene change, background, game over or game win.
		if (!startMissions.instance.isSettingClicked)
		{
			if (nextShape==null)
			{
				return;
			}
			if (nextShape.GetType()!=typeof(RectSceneChanger) && nextShape.GetType()!=typeof(BgSelector)&&nextShape.GetType()!=typeof(GameOver)&&nextShape.GetType()!=typeof(GameWin))
			{
				if (pauseGameobj.activeSelf)
				{
					// Closing clears both pause flags, so Update resumes dispatching shapes.
					startMissions.instance.isPauseClicked=false;
					startMissions.isPauseEnable =false;
					pauseGameobj.SetActive(false);
				}else{
					startMissions.instance.isPauseClicked=true;
					pauseGameobj.SetActive(true);
					startMissions.isPauseEnable =true;
					}
			}
		}
	}
	public void ClickSettingIcon()
	{
		// Before the first shape has arrived there is nothing to set, as in pauseGame.
		if (!startMissions.instance.isPauseClicked && nextShape != null && nextShape.GetType()!=typeof(RectSceneChanger) && nextShape.GetType()!=typeof(BgSelector))
		{
			if (settingGameobj.activeSelf)
			{
				startMissions.instance.isSettingClicked=false;
				startMissions.isPauseEnable =false;
				settingGameobj.SetActive(false);
			}else{
				settingGameobj.SetActive(true);
				startMissions.instance.isSettingClicked=true;
				startMissions.isPauseEnable =true;
			}
		}
	}
}

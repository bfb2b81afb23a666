/*
 * Plays a scripted rate-us conversation read from the "rateus" story through StoryPicker, one
 * story shape at a time. OnEnable builds lookup tables for clips, speech bubbles and facial
 * expressions, then queues a first job on StartGame.instance.jobsList. When a job hands back a
 * shape through readNextShapeFromJob, Update dispatches it once by its runtime type and the
 * matching receive method shows bubbles, moves characters, opens a decision, follows a conditional
 * branch or ends the game. Most receivers queue a new job to fetch the next shape. Decisions wait
 * instead for setSelectedOption and send from the option UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
/// <summary>
/// Drives the rate-us scene. A story graph is read into shapes, each shape is dispatched once in
/// Update, and job objects call readNextShapeFromJob to hand over the next one.
/// </summary>
public class RateUsHandler : MonoBehaviour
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
    /// <summary>
    /// Each of these arrays pairs with the dictionary declared after it, keyed by array index; a
    /// dialogue's type number selects the bubble, so type 2 shows the third element of the speaking
    /// character's array.
    /// </summary>
    float top, bottom;

    public GameObject [] mellerexBubbles;
    Dictionary<int, GameObject> mellerexBubblesDictonary;
    public GameObject [] chikuBubbles;
    Dictionary<int, GameObject> chikuBubblesDictonary;
    public GameObject[] chaukaBubbles;
    Dictionary<int, GameObject> chaukaBubblesDictonary;
    public GameObject[] thakurBubbles;
    Dictionary<int, GameObject> thakurBubblesDictonary;
    public GameObject[] hotgirlBubbles;
    Dictionary<int, GameObject> hotgirlBubblesDictonary;

    public GameObject [] mellerexExpressions;
    /// <summary>
    /// Keyed by each expression GameObject's name in lower case, so story mappings match regardless
    /// of letter case; two objects whose names differ only by case make OnEnable throw
    /// ArgumentException.
    /// </summary>
    Dictionary<string, GameObject> mellerexExp;
    public GameObject [] chikuExpressions;
    Dictionary<string, GameObject> chikuExp;
    public GameObject[] chaukaExpressions;
    Dictionary<string, GameObject> chaukaExp;
    public GameObject[] thakurExpressions;
    Dictionary<string, GameObject> thakurExp;
    public GameObject[] hotgirlExpressions;
    Dictionary<string, GameObject> hotgirlExp;

    /// <summary>
    /// Set by receiveCharacterTransition and read each frame by Update, which keeps moving that
    /// character toward its Dest_1 transform while the flag is true; OnEnable clears them.
    /// </summary>
    bool isReceiveCharacterTransitionThakur=false;
    bool isReceiveCharacterTransitionChauka = false;
    bool isReceiveCharacterTransitionChiku = false;
    bool isReceiveCharacterTransitionHotgirl = false;
    public GameObject mellerexObj, chikuObj, chaukaObj, thakurObj, hotgirlObj;
    public Transform chikuDest_1, chaukaDest_1, thakurDest_1, hotgirlDest_1;
    public Transform chikuInit_1, chaukaInit_1, thakurInit_1, hotgirlInit_1;

	public bool fromReadAfterFader =false;
    public string scene;
    public Color myColor;
    public Animator anim;
    public GameObject fade;
    public GameObject sceneChanger;
    public GameObject SendObj;
    public GameObject RecieveObj;
    public StoryPicker stropick;
    /// <summary>
    /// nextShape is the shape most recently handed over by a job, and every dispatcher, receiver
    /// and the pause checks read it.
    /// </summary>
    private APShapeElement nextShape, parentShape;
    public GameObject[] OptionObj;
    public GameObject optionRect;
    public GameObject optionContainer;
    /// <summary>
    /// Assigned in OnEnable, so it refers to whichever instance was enabled most recently.
    /// </summary>
    public static RateUsHandler Instance;

    float journeyLength;
    public AudioSource audio, audioBg, audioSfx;
    public AudioClip[] clips;
    /// <summary>
    /// Maps clip name to clip length in seconds; a Dialogue's voice-over name is looked up here to
    /// set lenght for the next job.
    /// </summary>
    Dictionary<string, float> clipsDictionary;
    /// <summary>
    /// Story cursor shared with every queued job: receivers move its current shape, and the job
    /// built on it reports that shape back through readNextShapeFromJob.
    /// </summary>
    private shapeHandler shape;
    private shapeHandler thisMissiosShape;
    /// <summary>
    /// Length in seconds of the current dialogue's voice-over, passed to each new job; it keeps its
    /// last value when the current shape is not a Dialogue.
    /// </summary>
    float lenght =0f;
    /// <summary>
    /// Raised by readNextShapeFromJob and cleared at the end of the Update dispatch, so each
    /// handed-over shape is processed exactly once.
    /// </summary>
    bool reset = false;
    /// <summary>
    /// isDecisionReceive drives panOut and isDecisionSelected drives panIn from Update; each clears
    /// itself when its pan reaches its limit.
    /// </summary>
    bool isDecisionReceive = false;
    bool isDecisionSelected = false;
    string selectedText = null;
    /// <summary>
    /// Index into the current Decision's nodes, written by setSelectedOption; send reads it, so it
    /// must be set first, and at -1 the ArrayList indexer throws ArgumentOutOfRangeException.
    /// </summary>
    int selectedIndex = -1;
    APShapeElement prevshape;
    public bool isfader;
    /// <summary>
    /// Holds the last prize parsed by receiveConditional.
    /// </summary>
    public static int conditionlValue;
    public static bool isPause = false;
    public bool istrue;
    GameObject[] decisionObjects;
    static Dictionary<string, int> lg;

    /// <summary>
    /// Hides every speech bubble and stops voice and background audio when the component is
    /// disabled; it relies on the bubble dictionaries that OnEnable built.
    /// </summary>
    void OnDisable()
	{
		clearChatObjects ();

        if (audioBg.clip != null)
        {
            audioBg.Stop();
        }

        if (audio.clip != null)
        {
            audio.Stop();
        }
    }
    /// <summary>
    /// Resets panels, character positions and flags, rebuilds every lookup table and starts the
    /// story, so each time the component is enabled the scene starts over.
    /// </summary>
    void OnEnable()
    {
        audioBg.Stop();

        pauseGameobj.SetActive(false);
        settingGameobj.SetActive(false);
        gameOverobj.SetActive(false);
        gameWinobj.SetActive(false);
        Instance = this;

        isReceiveCharacterTransitionThakur = false;
        isReceiveCharacterTransitionChauka = false;
        isReceiveCharacterTransitionChiku = false;
        isReceiveCharacterTransitionHotgirl = false;

        // Moving each character back to its Init transform lets a later transition slide it toward
        // Dest_1 again from the start.
        chikuObj.transform.localPosition = chikuInit_1.localPosition;
        chaukaObj.transform.localPosition = chaukaInit_1.localPosition;
        thakurObj.transform.localPosition = thakurInit_1.localPosition;
        hotgirlObj.transform.localPosition = hotgirlInit_1.localPosition;

        fromReadAfterFader = false;
        reset = false;
        clipsDictionary = new Dictionary<string, float>();
        clipsDictionary.Clear();
        // Clip names must be unique; a duplicate makes Dictionary.Add throw ArgumentException.
        for (int i = 0; i < clips.Length; i++)
        {
            clipsDictionary.Add(clips[i].name, clips[i].length);
        }
        mellerexBubblesDictonary = new Dictionary<int, GameObject>();
        mellerexBubblesDictonary.Clear();
        for(int i = 0; i < mellerexBubbles.Length; i++)
        {
            mellerexBubblesDictonary.Add(i, mellerexBubbles[i]);
        }
        mellerexExp = new Dictionary<string, GameObject>();
        mellerexExp.Clear();
        for (int i = 0; i < mellerexExpressions.Length; i++)
        {
            mellerexExp.Add(mellerexExpressions[i].name.ToLower(), mellerexExpressions[i]);
        }

        chikuBubblesDictonary = new Dictionary<int, GameObject>();
        chikuBubblesDictonary.Clear();
        for(int i = 0; i < chikuBubbles.Length; i++)
        {
            chikuBubblesDictonary.Add(i, chikuBubbles[i]);
        }
        chikuExp = new Dictionary<string, GameObject>();
        chikuExp.Clear();
        for (int i = 0; i < chikuExpressions.Length; i++)
        {
            chikuExp.Add(chikuExpressions[i].name.ToLower(), chikuExpressions[i]);
        }

        chaukaBubblesDictonary = new Dictionary<int, GameObject>();
        chaukaBubblesDictonary.Clear();
        for (int i = 0; i < chaukaBubbles.Length; i++)
        {
            chaukaBubblesDictonary.Add(i, chaukaBubbles[i]);
        }
        chaukaExp = new Dictionary<string, GameObject>();
        chaukaExp.Clear();
        for (int i = 0; i < chaukaExpressions.Length; i++)
        {
            chaukaExp.Add(chaukaExpressions[i].name.ToLower(), chaukaExpressions[i]);
        }

        thakurBubblesDictonary = new Dictionary<int, GameObject>();
        thakurBubblesDictonary.Clear();
        for (int i = 0; i < thakurBubbles.Length; i++)
        {
            thakurBubblesDictonary.Add(i, thakurBubbles[i]);
        }
        thakurExp = new Dictionary<string, GameObject>();
        thakurExp.Clear();
        for (int i = 0; i < thakurExpressions.Length; i++)
        {
            thakurExp.Add(thakurExpressions[i].name.ToLower(), thakurExpressions[i]);
        }

        hotgirlBubblesDictonary = new Dictionary<int, GameObject>();
        hotgirlBubblesDictonary.Clear();
        for (int i = 0; i < hotgirlBubbles.Length; i++)
        {
            hotgirlBubblesDictonary.Add(i, hotgirlBubbles[i]);
        }
        hotgirlExp = new Dictionary<string, GameObject>();
        hotgirlExp.Clear();
        for (int i = 0; i < hotgirlExpressions.Length; i++)
        {
            hotgirlExp.Add(hotgirlExpressions[i].name.ToLower(), hotgirlExpressions[i]);
        }

        // Reads the "rateus" story; the handler returned holds the current shape and the
        // substories searched by findShape.
        shape = StoryPicker.getInstance().ReadStory("rateus", 0, 0, "native");

        Debug.Log("current shape===" + shape.getCurrentShape());

        // Only a Dialogue carries a voice-over; its name must be a key of clipsDictionary or the
        // indexer throws KeyNotFoundException.
        if (shape.getCurrentShape().GetType() == typeof(Dialogue))
        {
            lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
        }

        // The first job waits the shape's own time and gets lenght and clipsDictionary; the
        // callback is set again on the next line through setReadNextShape.
        job j = new job(shape, shape.getCurrentShape().GetTime(), new job.ReadNextShape(readNextShapeFromJob), true, lenght, clipsDictionary);
        j.setReadNextShape(new job.ReadNextShape(readNextShapeFromJob));
        StartGame.instance.jobsList.Add(j);
    }

    public void configureChat(string chatId, shapeHandler chat)
    {
       
    }
    /// <summary>
    /// Dispatches the pending shape at most once per handover, then advances any character moves
    /// and background pans every frame.
    /// </summary>
    void Update()
    {
        // While the game is paused, reset stays true and the dispatch is deferred until a later
        // frame where isPauseEnable is false.
        if (reset && !startMissions.isPauseEnable)
        {
            // Shapes are matched by exact runtime type with GetType() ==, so a subclass of any of
            // these types falls through every branch.
            if (nextShape.GetType() == typeof(Decision))
            {
                clearChatObjects();
                // Setting this flag makes Update call panOut each frame while the options are
                // shown.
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
                // Mapping looks like "s4:Mellerex_Happy,s6:Chiku_Sad". Entries are split on commas,
                // then each is split into a spot code and an expression name.
                string[] spotMappingId = ((Dialogue)nextShape).getSpotMappingId().Split(',');
                string SpotMapping = null;
                string bubblePosition = null;
                string shakemode = null;
                string changeBubbleStyle = null;
                string addEmoji = null;
                string focusOn = null;
                string[] spotPosition = null;

                string mellerexExpr = null;
                string chikuExpr = null;
                string chaukaExpr = null;
                string thakurExpr = null;
                string hotgirlExpr = null;


                string[] getspotmapping = null;
                string[] chikuspotmapping = null;
                string[] chaukaspotmapping = null;
                string[] thakurspotmapping = null;
                string[] hotgirlspotmapping = null;

                string exp = null;

                for (int i = 0; i < spotMappingId.Length; i++)
                {
                    // With one entry, Mellerex defaults to a normal glance. An s4 entry in that same
                    // single item still overrides it, because the switch runs after this.
                    if (spotMappingId.Length == 1)
                    {
                        // Each pass re-applies this default; because the check depends only on the
                        // entry count, it has effect only for single-entry mappings.
                        mellerexExpr = "Mellerex_NormalGlance";
                    }
                    SpotMapping = spotMappingId[i];
                    spotPosition = SpotMapping.Split(':');

                    // Spot codes map to characters: s4 Mellerex, s6 Chiku, s2 Chauka, s3 Thakur, s7
                    // Hotgirl. Other codes are ignored. An entry without a colon throws
                    // IndexOutOfRangeException.
                    switch (spotPosition[0])
                    {
                        case "s4":
                            mellerexExpr = spotPosition[1];
                            break;
                        case "s6":
                            chikuExpr = spotPosition[1];
                            break; 
                        case "s2":
                            chaukaExpr = spotPosition[1];
                            break;
                        case "s3":
                            thakurExpr = spotPosition[1];
                            break;
                        case "s7":
                            hotgirlExpr = spotPosition[1];
                            break;
                    }

                }
               
                // The spot id picks the speaker; for example "s6_msg" sends the text, Chiku's
                // expression and the voice-over to recieveChiku. Other ids show no bubble, but
                // expressions are still applied below.
                string spotId = ((Dialogue)nextShape).getSpotId();
                if (spotId != null)
                {
                    if (spotId.Equals("s4_msg"))
                    {
                        recieveMellerex(((Dialogue)nextShape).GetText(), mellerexExpr,spotId, ((Dialogue)nextShape).getTypeOfDialog(),((Dialogue)nextShape).getVoiceOver());
                    }
                    else if (spotId.Equals("s6_msg"))
                    {
                        recieveChiku(nextShape.GetText(), chikuExpr, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
                    }
                    else if (spotId.Equals("s2_msg"))
                    {
                        recieveChauka(nextShape.GetText(), chaukaExpr, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
                    }
                    else if (spotId.Equals("s3_msg"))
                    {
                        recieveThakur(nextShape.GetText(), thakurExpr, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
                    }
                    else if (spotId.Equals("s7_msg"))
                    {
                        recieveHotgirl(nextShape.GetText(), hotgirlExpr, spotId, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
                    }
                }
                // Expressions left null by the mapping are skipped inside changeExpressions, so
                // those characters keep their current faces.
                changeExpressions(mellerexExpr, chikuExpr, chaukaExpr, thakurExpr, hotgirlExpr);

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
                // Passes the character id and destination spot; the actual movement happens later
                // in the per-frame blocks below.
                receiveCharacterTransition(((CharacterTransition)nextShape).getCharId(), ((CharacterTransition)nextShape).getDestSpot());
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
                Debug.Log("rectscenechagaer====" + (nextShape.GetText()));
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
                // Only the name "Rate" is acted on in receiveBgSelector; the spot mapping and
                // reset arguments are passed but not read there.
                receiveBgSelector(((BgSelector)nextShape).getBgName(), ((BgSelector)nextShape).getSpotMapping(), ((BgSelector)nextShape).isReset());
            }
            else if (nextShape.GetType() == typeof(RectConditionalChooser))
            {
                 Debug.Log("RectConditionalChooser====");
                receiveConditional();

            }

           // Cleared after any branch, including types with no branch, so an unhandled shape is
           // dropped and no new job is queued for it.
           reset = false;
        }
        // Step is 4 divided by the remaining distance, so each Lerp covers 4 local units per
        // frame: at 100 units away, t is 0.04 and the character moves 4 units. Within 4 units, t
        // is at least 1, Lerp clamps it, and the character lands on the destination.
        if (isReceiveCharacterTransitionChiku)
        {
            journeyLength = Vector3.Distance(chikuObj.transform.localPosition, chikuDest_1.localPosition);
            float speed = 4;
            float step = (speed / journeyLength);
            chikuObj.transform.localPosition = Vector3.Lerp((chikuObj.transform.localPosition), (chikuDest_1.localPosition), step);
        }
        if (isReceiveCharacterTransitionChauka)
        {
            journeyLength = Vector3.Distance(chaukaObj.transform.localPosition, chaukaDest_1.localPosition);
            float speed = 4;
            float step = (speed / journeyLength);
            chaukaObj.transform.localPosition = Vector3.Lerp((chaukaObj.transform.localPosition), (chaukaDest_1.localPosition), step);
        }
        if (isReceiveCharacterTransitionThakur)
        {
            journeyLength = Vector3.Distance(thakurObj.transform.localPosition, thakurDest_1.localPosition);
            float speed = 4;
            float step = (speed / journeyLength);
            thakurObj.transform.localPosition = Vector3.Lerp((thakurObj.transform.localPosition), (thakurDest_1.localPosition), step);
        }
        if (isReceiveCharacterTransitionHotgirl)
        {
            journeyLength = Vector3.Distance(hotgirlObj.transform.localPosition, hotgirlDest_1.localPosition);
            float speed = 4;
            float step = (speed / journeyLength);
            hotgirlObj.transform.localPosition = Vector3.Lerp((hotgirlObj.transform.localPosition), (hotgirlDest_1.localPosition), step);
        }
       
        // Both pans may be flagged in the same frame; each runs its own check and shift
        // independently.
        if (isDecisionReceive)
            panOut();
        if (isDecisionSelected)
            panIn();
    }
   
    /// <summary>
    /// Moves the background up 10 units and the tables up 12 per frame until Bg's anchored y
    /// exceeds 300, then clears isDecisionReceive. Lerp clamps t=10 to 1, so each call lands on the
    /// shifted value. Starting at y 0, 31 calls move it to 310, and the next call stops.
    /// </summary>
    public void panOut()
    {
        if (Bg.anchoredPosition.y > 300)
        {
            isDecisionReceive = false;
            return;
        }

        // Shifting offsetMin and offsetMax by the same amount moves the rect without changing its
        // size.
        Bg.offsetMin = Vector2.Lerp(Bg.offsetMin, Bg.offsetMin + new Vector2(0, 10), 10);
        Bg.offsetMax = Vector2.Lerp(Bg.offsetMax, Bg.offsetMax + new Vector2(0, 10), 10);
       
        tables.offsetMin = Vector2.Lerp(tables.offsetMin, tables.offsetMin + new Vector2(0, 12), 10);
        tables.offsetMax = Vector2.Lerp(tables.offsetMax, tables.offsetMax + new Vector2(0, 12), 10);

    }
    /// <summary>
    /// Reverse of panOut: lowers the background by 10 and the tables by 12 per frame until Bg's
    /// anchored y falls below 10, then clears isDecisionSelected.
    /// </summary>
    public void panIn()
    {
        if (Bg.anchoredPosition.y < 10)
        {
            isDecisionSelected = false;
            return;
        }

        Bg.offsetMin = Vector2.Lerp(Bg.offsetMin, Bg.offsetMin + new Vector2(0, -10), 10);
        Bg.offsetMax = Vector2.Lerp(Bg.offsetMax, Bg.offsetMax + new Vector2(0, -10), 10);


        tables.offsetMin = Vector2.Lerp(tables.offsetMin, tables.offsetMin + new Vector2(0, -12), 10);
        tables.offsetMax = Vector2.Lerp(tables.offsetMax, tables.offsetMax + new Vector2(0, -12), 10);

    }
    /// <summary>
    /// Loops run over the public arrays but index the dictionaries, so both must have the same
    /// number of entries, which OnEnable ensures by building the dictionaries from those arrays.
    /// </summary>
    public void clearChatObjects()
	{
        for (int i = 0; i < mellerexBubbles.Length; i++)
        {
            mellerexBubblesDictonary[i].SetActive(false);
        }
        for (int i = 0; i < chikuBubbles.Length; i++)
        {
            chikuBubblesDictonary[i].SetActive(false);
        }
        for (int i = 0; i < chaukaBubbles.Length; i++)
        {
            chaukaBubblesDictonary[i].SetActive(false);
        }
        for (int i = 0; i < thakurBubbles.Length; i++)
        {
            thakurBubblesDictonary[i].SetActive(false);
        }
        for (int i = 0; i < hotgirlBubbles.Length; i++)
        {
            hotgirlBubblesDictonary[i].SetActive(false);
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
    /// Called when the player confirms an option: it starts panIn, follows the chosen branch, hides
    /// the option panel and destroys the option buttons.
    /// </summary>
    public void send()
    {
        isDecisionSelected = true;
        setnextShpeFromDecieson();
        optionRect.SetActive(false);
        removePrevDecisions();
    }
    /// <summary>
    /// Follows the out connector of the selected decision node to the next shape and queues a job
    /// to read from it. nextShape must still be the Decision shown by receiveDecieson, because it
    /// is cast to Decision here.
    /// </summary>
    public void setnextShpeFromDecieson()
    {
       
        Decision decision = (Decision)nextShape;
        System.Collections.ArrayList decisiondNodes = decision.GetDecisionNodes();
        DecisionNode node = (DecisionNode)decisiondNodes[selectedIndex];
        int connectorID = node.GetOutConnector().GetConnectedInConnectorID();

        prevshape = nextShape;
        // When no shape has the connector id, findShape returns null; the handler's current shape
        // is left unchanged and a zero-delay job is still queued.
        nextShape = findShape(connectorID);

        if (nextShape != null)
        {
            if (nextShape.GetType() == typeof(RectSceneShape))
            {
                // A scene shape with exactly one element is read after the delay set on the chosen
                // connector. prevshape was just set to the Decision, so this job is queued every
                // time this case occurs, and the method returns before the zero-delay job below.
                if (((RectSceneShape)nextShape).size() == 1)
                {
                    shape.setCurrentShape(nextShape);
                    shape.setParentShape(null);
                    if (prevshape.GetType() == typeof(Decision))
                    {
                        job.ReadNextShape sceneReadNext = new job.ReadNextShape(readNextShapeFromJob);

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

        // Refreshes lenght only for a Dialogue; otherwise the previous dialogue's length is passed
        // on.
        if (shape.getCurrentShape().GetType() == typeof(Dialogue))
        {
            lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
        }

        job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);

        job nextJob = new job(shape, 0, readNext, true, lenght, clipsDictionary);
        StartGame.instance.jobsList.Add(nextJob);

    }
    /// <summary>
    /// Invoke finds the method by its string name, so renaming scenechangerLoading silently stops
    /// the 3-second delayed call.
    /// </summary>
    public void setnextShpeFromSceneChanger()
    {
        Invoke("scenechangerLoading", 3f);
    }

    /// <summary>
    /// Does nothing unless nextShape is still a RectSceneChanger; otherwise it follows the
    /// changer's out connector and queues a job that waits the new shape's own time.
    /// </summary>
    public void scenechangerLoading()
    {
        if (nextShape.GetType() == typeof(RectSceneChanger))
        {
            RectSceneChanger changer = (RectSceneChanger)nextShape;
            int connectorID = changer.getOutConnector().GetConnectedInConnectorID();

            nextShape = findShape(connectorID);

            if (nextShape != null)
            {

                shape.setCurrentShape(nextShape);
                shape.setParentShape(null);
            }

            if (shape.getCurrentShape().GetType() == typeof(Dialogue))
            {
                lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
            }

            job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);

            job nextJob = new job(shape, shape.getCurrentShape().GetTime(), readNext, true, lenght, clipsDictionary);
            StartGame.instance.jobsList.Add(nextJob);


        }


    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop and
    /// every option child is removed.
    /// </summary>
    public void removePrevDecisions()
    {
        for (int i = 0; i < optionContainer.transform.childCount; i++)
        {
            GameObject.Destroy(optionContainer.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Linear search of the substory's scenes for the first element with the given id; returns null
    /// when none matches.
    /// </summary>
    public APShapeElement findShape(int id)
    {
        SubStory subStory = shape.getSubstories();
        System.Collections.ArrayList scenes = subStory.GetScenes();
        for (int i = 0; i < scenes.Count; i++)
        {
            APShapeElement element = (APShapeElement)scenes[i];
            if (element.GetId() == id)
            {
                return element;
            }
        }
        return null;
    }

    /// <summary>
    /// Hides bubbles, shows an interstitial ad, logs a loss event and shows the game-over panel; no
    /// further job is queued, so the story stops here.
    /// </summary>
    public void GameOver()
    {
        clearChatObjects();
        HeyzapController.instance.ShowIntertialAds();
        flurryAdapter.Instance.eventFlurry("Level 1 loss");
        gameOverobj.SetActive(true);
    }
    /// <summary>
    /// Same sequence as GameOver but logs a win event and shows the win panel.
    /// </summary>
    public void GameWin()
    {
        clearChatObjects();
        HeyzapController.instance.ShowIntertialAds();
        flurryAdapter.Instance.eventFlurry("Level 3 win");
        gameWinobj.SetActive(true);
    }

    public void clickContinueGamewin()
    {
        Application.LoadLevel("mingameScene");
    }

    public void receiveBgSelector(string bgname, string spot, bool isreset)
    {

        // Exact, case-sensitive match. It opens the store page and queues a zero-delay job so the
        // story continues; any other name queues nothing here.
        if (bgname.Equals("Rate"))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.storygame&hl=en");
            job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);

            job readURLJob = new job(shape, 0, readNext, true, 0f, clipsDictionary);
            StartGame.instance.jobsList.Add(readURLJob);
        }
    }

    /// <summary>
    /// Branches on whether the player can afford the prize. The prize string must parse as an int
    /// or Int32.Parse throws FormatException. The value is also written to a Text at child 1 of
    /// child 1 of the in-app purchase object, so that hierarchy must exist.
    /// </summary>
    public void receiveConditional()
    {
        string prize = ((RectConditionalChooser)nextShape).getPrize();

        conditionlValue = Int32.Parse(prize);
        Debug.Log("conditionlValue ==" + conditionlValue);
        StartGame.instance.objInappPurchase.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = conditionlValue + "";
        int intPrize = Int32.Parse(prize);
        
        OutConnector[] outConnectors = ((RectConditionalChooser)nextShape).getAllOutConnections();
        // Connector 0 is taken when currency is short, connector 1 otherwise: with prize "50", a
        // currency of 30 follows connector 0 and a currency of 50 follows connector 1. An id of -1
        // leaves the current shape unchanged, but the job below is still queued.
        if (StartGame.totalCurrency < intPrize)
        {
           
            if (outConnectors[0].GetConnectedInConnectorID() != -1)
            {
                APShapeElement element = findShape(outConnectors[0].GetConnectedInConnectorID());
                if (element != null)
                {
                    shape.setCurrentShape(element);
                    shape.setParentShape(null);
                }
            }
        }
        else
        {
            if (outConnectors[1].GetConnectedInConnectorID() != -1)
            {
                APShapeElement element = findShape(outConnectors[1].GetConnectedInConnectorID());
                if (element != null)
                {
                    shape.setCurrentShape(element);
                    shape.setParentShape(null);
                }
            }
        }
        job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);

        job conditionalJob = new job(shape, 0, readNext, true, 0f, clipsDictionary);

        StartGame.instance.jobsList.Add(conditionalJob);
    }


    /// <summary>
    /// Hides bubbles and starts the per-frame move for the named character toward its Dest_1
    /// transform, whatever the destination value is.
    /// </summary>
    public void receiveCharacterTransition(string name, string destvalue)
    {
        clearChatObjects();
        if (destvalue != null)
        {
            if (destvalue.Equals("dest2"))
            {
            }
            if (destvalue.Equals("dest1"))
            {
            }
            if (destvalue.Equals("dest3_Mellerex"))
            {
            }
        }
        // Names are matched exactly and case-sensitively, including "HotGirl"; any other name
        // starts no move.
        if (name.Equals("Thakur"))
        {
            isReceiveCharacterTransitionThakur = true;
        }
        if (name.Equals("Chauka"))
        {
            isReceiveCharacterTransitionChauka = true;
        }
        if (name.Equals("Chiku"))
        {
            isReceiveCharacterTransitionChiku = true;
        }
        if (name.Equals("HotGirl"))
        {
            isReceiveCharacterTransitionHotgirl = true;
        }
    }

    public void recieveclearSpot(string spotID)
    {
        Debug.Log("width ==="+Screen.width);
    }

    public void recieveSoundSfx(string filename, int action, bool isInloop)
    {
    }
    public void receivegift(APShapeElement nextshape)
    {
    }
	/// <summary>
	/// The istrue guard lets only the first scene change start a fade; the fade gets scene,
	/// myColor, a 0.5 value, atexture and the shape text.
	/// </summary>
	public void receiveScenChanger(string text)
	{
        if (!istrue)
        {
            istrue = true;
            Initiate.Fade(scene, myColor, 0.5f, atexture, text);
        }
    }
    /// <summary>
    /// Shows the option panel and creates one button per decision node from OptionObj[0]. Each
    /// button's options component gets the node text and its position, and that position is what
    /// setSelectedOption later stores as the node index.
    /// </summary>
    public void receiveDecieson(APShapeElement nexshape)
    {
        Decision decision = (Decision)nexshape;
        System.Collections.ArrayList decisiondNodes = decision.GetDecisionNodes();
        decisionObjects = new GameObject[decisiondNodes.Count * 2];
        optionRect.SetActive(true);
        int j = 0;
        foreach (DecisionNode node in decisiondNodes)
        {
            string text = node.GetText();

            GameObject option = Instantiate(OptionObj[0]);
            option.SetActive(true);
            // Setting localScale after parenting resets any scale change that reparenting caused,
            // so options keep their prefab size.
            option.transform.parent = optionContainer.transform;
            option.transform.localScale = Vector3.one;
            option.transform.GetChild(0).GetComponent<Text>().text = text;
            option.transform.GetComponent<options>().setText(text);
            option.transform.GetComponent<options>().setIndex(j++);


        }
    }

    void screenPaning()
    {
    }

    /// <summary>
    /// After a 0.02 s wait, anchors optionRect at y equal to its own height; a 180-unit-tall rect
    /// ends up at (0, 180).
    /// </summary>
    IEnumerator SetOption()
    {
        yield return new WaitForSeconds(0.02f);
        float optionRectHeight = optionRect.GetComponent<RectTransform>().rect.height;
        optionRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, optionRectHeight);
    }

    /// <summary>
    /// Plays the voice-over and shows Mellerex's bubble for the dialogue type with the given text.
    /// The spotmapping and spotid parameters are not read.
    /// </summary>
    public void recieveMellerex(string str,  string spotmapping, string spotid, int type, string voiceover)
    {
        if (voiceover != null)
        {
            // Drops the last four characters, e.g. "line01.mp3" becomes "line01", to form a
            // Resources path; a non-null name shorter than four characters throws
            // ArgumentOutOfRangeException.
            voiceover = voiceover.Substring(0,voiceover.Length-4);
        }
       
        audio.clip = Resources.Load<AudioClip>("sounds/rateus/" + voiceover);

        // When no clip exists at the path, Resources.Load returns null and no audio plays, but the
        // bubble is still shown.
        if (audio.clip != null)
        {
            audio.Play();
        }

        // The type value must be a valid index into mellerexBubbles or the lookup throws
        // KeyNotFoundException. The text goes on the Text found three children deep under the
        // bubble.
        mellerexBubblesDictonary[type].SetActive(true);
        mellerexBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;
    }
    /// <summary>
    /// Same flow as recieveMellerex, using Chiku's bubbles.
    /// </summary>
    public void recieveChiku(string str, string spotmapping, string spotid, int type, string voiceover)
    {
        if (voiceover != null)
        {
            voiceover = voiceover.Substring(0, voiceover.Length - 4);
        }
        audio.clip = Resources.Load<AudioClip>("sounds/rateus/" + voiceover);

        if (audio.clip != null)
        {
            audio.Play();
        }
        chikuBubblesDictonary[type].SetActive(true);
        chikuBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;
    }
    
    /// <summary>
    /// Same flow as recieveMellerex, using Chauka's bubbles.
    /// </summary>
    public void recieveChauka(string str, string spotmapping, string spotid, int type, string voiceover)
    {
        if (voiceover != null)
        {
            voiceover = voiceover.Substring(0, voiceover.Length - 4);
        }
        audio.clip = Resources.Load<AudioClip>("sounds/rateus/" + voiceover);

        if (audio.clip != null)
        {
            audio.Play();
        }
        chaukaBubblesDictonary[type].SetActive(true);
        chaukaBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;
    }
    /// <summary>
    /// Same flow as recieveMellerex, using Thakur's bubbles.
    /// </summary>
    public void recieveThakur(string str, string spotmapping, string spotid, int type, string voiceover)
    {
        if (voiceover != null)
        {
            voiceover = voiceover.Substring(0, voiceover.Length - 4);
        }
        audio.clip = Resources.Load<AudioClip>("sounds/rateus/" + voiceover);

        if (audio.clip != null)
        {
            audio.Play();
        }
        thakurBubblesDictonary[type].SetActive(true);
        thakurBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;

    }
    /// <summary>
    /// Same flow as recieveMellerex, using Hotgirl's bubbles.
    /// </summary>
    public void recieveHotgirl(string str, string spotmapping, string spotid, int type, string voiceover)
    {
        if (voiceover != null)
        {
            voiceover = voiceover.Substring(0, voiceover.Length - 4);
        }
        audio.clip = Resources.Load<AudioClip>("sounds/rateus/" + voiceover);

        if (audio.clip != null)
        {
            audio.Play();
        }
        hotgirlBubblesDictonary[type].SetActive(true);
        hotgirlBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;

    }
    /// <summary>
    /// For each non-empty name, hides all of that character's expressions and shows the one whose
    /// lower-cased name matches: "Chiku_Sad" activates the object keyed "chiku_sad". A name with no
    /// matching object throws KeyNotFoundException after the others are hidden. Null or empty names
    /// leave that character as is.
    /// </summary>
    public void changeExpressions(string mellerexEx = "", string chikuEx = "",string chaukaEx = "", string thakurEx = "",string hotgirlEx = "")
    {
        if (!string.IsNullOrEmpty(mellerexEx))
        {
            mellerexEx = mellerexEx.ToLower();
            for (int j = 0; j < mellerexExpressions.Length; j++)
                mellerexExpressions[j].SetActive(false);
            mellerexExp[mellerexEx].SetActive(true);
        }

        if (!string.IsNullOrEmpty(chikuEx))
        {
            chikuEx = chikuEx.ToLower();
            for (int j = 0; j < chikuExpressions.Length; j++)
                chikuExpressions[j].SetActive(false);
            chikuExp[chikuEx].SetActive(true);
        }

        if (!string.IsNullOrEmpty(chaukaEx))
        {
            chaukaEx = chaukaEx.ToLower();
            for (int j = 0; j < chaukaExpressions.Length; j++)
                chaukaExpressions[j].SetActive(false);
            chaukaExp[chaukaEx].SetActive(true);
        }
        if (!string.IsNullOrEmpty(thakurEx))
        {
            thakurEx = thakurEx.ToLower();
            for (int j = 0; j < thakurExpressions.Length; j++)
                thakurExpressions[j].SetActive(false);
            thakurExp[thakurEx].SetActive(true);
        }
        if (!string.IsNullOrEmpty(hotgirlEx))
        {
            hotgirlEx = hotgirlEx.ToLower();
            for (int j = 0; j < hotgirlExpressions.Length; j++)
                hotgirlExpressions[j].SetActive(false);
            hotgirlExp[hotgirlEx].SetActive(true);
        }
    }
    void SetScrollRect()
    {

    }

    /// <summary>
    /// Job callback: records the shape the job has reached and sets reset so the next Update
    /// dispatches it.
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
    /// <summary>
    /// Toggles the pause panel and startMissions.isPauseEnable, which holds back Update's dispatch.
    /// It is ignored while settings are open, before any shape has arrived, or during scene
    /// changes, background selection and end screens.
    /// </summary>
    public void pauseGame()
    {
        if (!startMissions.instance.isSettingClicked)
        {
            if (nextShape == null)
                return;
            if (nextShape.GetType() != typeof(RectSceneChanger) &&
                nextShape.GetType() != typeof(BgSelector) && nextShape.GetType() != typeof(GameOver) &&
                nextShape.GetType() != typeof(GameWin))
            {
                if (pauseGameobj.activeSelf)
                {
                    startMissions.instance.isPauseClicked = false;
                    startMissions.isPauseEnable = false;
                    pauseGameobj.SetActive(false);
                }
                else
                {
                    startMissions.instance.isPauseClicked = true;
                    pauseGameobj.SetActive(true);
                    startMissions.isPauseEnable = true;
                }
            }
        }
    }
    /// <summary>
    /// Toggles the settings panel and the same pause flag. It is blocked while the pause panel is
    /// open, before any shape has arrived, and during scene changes or background selection, but
    /// not on end screens.
    /// </summary>
    public void ClickSettingIcon()
    {
        if (!startMissions.instance.isPauseClicked && nextShape != null &&
                nextShape.GetType() != typeof(RectSceneChanger) &&
                nextShape.GetType() != typeof(BgSelector))
        {
            if(settingGameobj.activeSelf)
            {
                startMissions.instance.isSettingClicked = false;
                startMissions.isPauseEnable = false;
                settingGameobj.SetActive(false);
            }
            else
            {
                settingGameobj.SetActive(true);
                startMissions.instance.isSettingClicked = true;
                startMissions.isPauseEnable = true;
            }
        }
    }
}

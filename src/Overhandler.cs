/*
 * Runs a two-character chat scene by walking a story graph one shape at a time. OnEnable resets
 * state, builds lookup dictionaries from the inspector arrays, reads the story through StoryPicker
 * and queues a job on the shared StartGame.instance.jobsList. Jobs call back readNextShapeFromJob,
 * which stores nextShape and sets reset. The next Update then dispatches on the shape's exact
 * type: bubbles and expressions, decisions, game over or win, gifts, fades and background changes.
 * For a decision, setSelectedOption must run before send, because the chosen index picks the out
 * connector that leads to the next shape. Pause and settings share startMissions.isPauseEnable,
 * which holds Update back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Overhandler : MonoBehaviour
{

    public const int mellerexIndex = 0;

    public const int chikuIndex = 1;

    public Texture atexture;

    public GameObject loadingGameobj;

    public GameObject gameOverobj;
    public GameObject gameWinobj;

    public GameObject pauseGameobj;
    public GameObject settingGameobj;

    public RectTransform Bg;
    public RectTransform tables;
    public RectTransform tableBar;

    private float top;
    private float bottom;

    /// <summary>
    /// Once true, Update stops dispatching shapes. receiveBgSelector sets it for "room_bg" and
    /// OnEnable clears it.
    /// </summary>
    public bool isChathandlerComplete;

    public GameObject[] mellerexBubbles;
    /// <summary>
    /// Keyed by array position, so a dialogue's integer bubble type selects the bubble with the
    /// same index.
    /// </summary>
    private Dictionary<int, GameObject> mellerexBubblesDictonary;

    public GameObject[] chikuBubbles;
    private Dictionary<int, GameObject> chikuBubblesDictonary;

    //chiku and mellerex expressions array
    public GameObject[] mellerexExpressions;
    public GameObject[] chikuExpressions;

    //Dictonaries
    private Dictionary<string, GameObject> mellerexExp;
    private Dictionary<string, GameObject> chikuExp;

    /// <summary>
    /// Set when a fade hands control back. Update turns it into isfader = true once and then clears
    /// it.
    /// </summary>
    public bool fromReadAfterFader = false;

    public string scene;

    public Color myColor;

    public Animator anim;

    //chiku and mellerex spots
    public GameObject spot2;
    public GameObject spot3;

    public static bool isPause = false;


    public GameObject giftBoxheader, giftObj, giftBox;

    //For Screen Fader         
    public GameObject fade, sceneChanger;

    //reciever and sender Dialogue boxes gameObejcts.
    public GameObject SendObj, RecieveObj;

    //chiku and mellerex prefabs
    public GameObject mellerex, Chiku;

    public StoryPicker stropick;

    public APShapeElement nextShape;
    public APShapeElement parentShape;

    shapeHandler cuureshape;

    public GameObject[] OptionObj;

    public GameObject optionRect, optionContainer;

    /// <summary>
    /// Assigned in OnEnable, so it points at the most recently enabled handler.
    /// </summary>
    public static Overhandler Instance;

    public AudioSource audio, audioBg, audioSfx;

    public AudioClip[] clips;

    /// <summary>
    /// Maps each clip name to its length in seconds. A dialogue's voice-over string must match a
    /// clip name exactly, or the indexer throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, float> clipsDictionary;

    public shapeHandler shape;

    /// <summary>
    /// Voice-over duration handed to each newly queued job. It is 0 when the current shape is not a
    /// Dialogue.
    /// </summary>
    private float lenght;

    /// <summary>
    /// Raised by readNextShapeFromJob and cleared at the end of Update's dispatch, so each
    /// delivered shape is handled once.
    /// </summary>
    public bool reset;

    /// <summary>
    /// isDecisionReceive makes Update call panOut every frame and isDecisionSelected makes it call
    /// panIn; each pan clears its own flag at its threshold.
    /// </summary>
    private bool isDecisionReceive, isDecisionSelected, isDecisionPresent;

    private string selectedText;

    /// <summary>
    /// Stays -1 until an option reports its index. Indexing the decision's ArrayList with -1 throws
    /// ArgumentOutOfRangeException, so send needs a prior setSelectedOption.
    /// </summary>
    private int selectedIndex = -1;

    APShapeElement prevshape;
    /// <summary>
    /// istrue lets receiveScenChanger start only one fade per enable.
    /// </summary>
    public bool isfader, istrue;

    GameObject[] decisionObjects;

    // Use this for initialization
    void Start()
    {


    }


    void OnDisable()
    {
        // The list is shared through StartGame.instance, so every queued job is disposed, whoever
        // added it, and the list is then emptied.
        for (int i = 0; i < StartGame.instance.jobsList.Count; i++)
        {
            job jb = (job)StartGame.instance.jobsList[i];
            jb.DisposeJob();

        }
        StartGame.instance.jobsList.Clear();

        // Stop is called only when a clip is assigned, so a source that never loaded one is left
        // alone.
        if (audioBg != null && audioBg.clip != null)
        {
            audioBg.Stop();
        }
        if (audio != null && audio.clip != null)
        {
            audio.Stop();
        }
    }

    void OnEnable()
    {
        // Every flag is reset here so that re-enabling the object replays the episode from a clean
        // state.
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

        // Resources.Load returns null when no clip exists at the path, so Play is skipped instead
        // of playing nothing.
        audioBg.clip = Resources.Load<AudioClip>("sounds/sam.2");
        audioBg.loop = true;
        if (audioBg.clip != null)
        {
            audioBg.Play();
        }

        clipsDictionary = new Dictionary<string, float>();
        clipsDictionary.Clear();

        for (int i = 0; i < clips.Length; i++)
        {
            // Add throws if two clips share a name.
            clipsDictionary.Add(clips[i].name, clips[i].length);
        }
        //mellerex dictonery
        mellerexBubblesDictonary = new Dictionary<int, GameObject>();
        mellerexBubblesDictonary.Clear();

        for (int i = 0; i < mellerexBubbles.Length; i++)
        {
            mellerexBubblesDictonary.Add(i, mellerexBubbles[i]);
        }

        //chiku dictonery
        chikuBubblesDictonary = new Dictionary<int, GameObject>();
        chikuBubblesDictonary.Clear();

        for (int i = 0; i < chikuBubbles.Length; i++)
        {
            chikuBubblesDictonary.Add(i, chikuBubbles[i]);
        }

        //mellerex expressions init.
        mellerexExp = new Dictionary<string, GameObject>();
        mellerexExp.Clear();
        for (int i = 0; i < mellerexExpressions.Length; i++)
        {
            mellerexExp.Add(mellerexExpressions[i].name.ToLower(), mellerexExpressions[i]);
        }

        //chiku Expressions init.
        chikuExp = new Dictionary<string, GameObject>();
        chikuExp.Clear();
        for (int i = 0; i < chikuExpressions.Length; i++)
        {
            chikuExp.Add(chikuExpressions[i].name.ToLower(), chikuExpressions[i]);
        }

        // The story starts at its first shape. If that shape is a Dialogue, its voice-over length
        // is looked up now so later jobs can use it.
        shape = StoryPicker.getInstance().ReadStory("overResturentStory", 0, 0, "native");
        if (shape.getCurrentShape().GetType() == typeof(Dialogue))
        {
            lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
        }

        //clear chat bubbles
        clearChatObjects();

        //change expressions.
        changeExpressions("Mellerex_NormalGlance", "Chiku_Normal");

        // This job passes 0 where loading() passes lenght. loading() queues a second job for the
        // same current shape.
        job jobb = new job(shape, shape.getCurrentShape().GetTime(), new job.ReadNextShape(readNextShapeFromJob), true, 0, clipsDictionary);
        jobb.setReadNextShape(new job.ReadNextShape(readNextShapeFromJob));

        // readNextShapeFromJob is the callback that feeds shapes back to Update.
        StartGame.instance.jobsList.Add(jobb);
    }

    public void configureChat(string chatId, shapeHandler chat)
    {

    }
    public void loading()
    {
        // Hides the loading overlay and queues a job for the current shape, carrying the
        // voice-over length found in OnEnable.
        loadingGameobj.SetActive(false);
        job jobb = new job(shape, shape.getCurrentShape().GetTime(), new job.ReadNextShape(readNextShapeFromJob), true, lenght, clipsDictionary);
        jobb.setReadNextShape(new job.ReadNextShape(readNextShapeFromJob));

        StartGame.instance.jobsList.Add(jobb);
    }

    // Update is called once per frame
    void Update()
    {

        // A shape that arrives while paused is not lost. reset stays true until the pause lifts
        // and Update processes it.
        if (reset && !startMissions.isPauseEnable && !isChathandlerComplete)
        {

            if (fromReadAfterFader)
            {
                isfader = true;
                fromReadAfterFader = false;
            }

            // Types are compared with ==, not is, so a subclass of any of these shape types
            // matches no branch and is skipped apart from reset being cleared.
            if (nextShape.GetType() == typeof(Decision))
            {

                // Bubbles are hidden and the option panel is built. isDecisionReceive makes panOut
                // start later in this same Update call.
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

                Dialogue dialog;
                dialog = (Dialogue)nextShape;

                // The spot mapping is expected as "key:MellerexExpression,key:ChikuExpression". For
                // "a:Mellerex_Happy,c:Chiku_Sad", Mellerex gets Mellerex_Happy and Chiku gets Chiku_Sad.
                // With a single entry, Chiku falls back to Chiku_Normal. Each entry needs a ':' or
                // the [1] index throws.
                string[] spotMappings = dialog.getSpotMappingId().Split(',');
                string mellerexMapping = null, chikuMapping = null;
                string[] mellerexParts = null;
                string mellerexExpression = null;
                string[] chikuParts = null;
                string chikuExpression = null;

                // Only the first two entries are read; a third or later entry falls to default and
                // is ignored.
                for (int j = 0; j < spotMappings.Length; j++)
                {
                    if (spotMappings.Length == 1)
                    {
                        chikuExpression = "Chiku_Normal";
                    }
                    switch (j)
                    {
                        case 0:
                            mellerexMapping = spotMappings[j];
                            mellerexParts = mellerexMapping.Split(':');
                            mellerexExpression = mellerexParts[1];
                            break;
                        case 1:
                            chikuMapping = spotMappings[j];
                            chikuParts = chikuMapping.Split(':');
                            chikuExpression = chikuParts[1];
                            break;

                        default:
                            break;
                    }
                }

                string spotId = dialog.getSpotId();
                if (spotId != null)
                {

                    // Spot id s4_msg routes the line to Mellerex's bubbles and s5_msg to Chiku's.
                    // Any other id shows no bubble but still changes expressions.
                    if (spotId.Equals("s4_msg"))
                    {
                        recieveMellerex(dialog.GetText(), mellerexExpression, spotId, dialog.getTypeOfDialog(), dialog.getVoiceOver());
                    }
                    else if (spotId.Equals("s5_msg"))
                    {
                        recieveChiku(nextShape.GetText(), chikuExpression, spotId, dialog.getTypeOfDialog(), dialog.getVoiceOver());
                    }
                }
                Debug.Log("dialog====" + nextShape.GetText());
                // Expressions change for every dialogue, even when the spot id shows no bubble.
                // Both names must match an expression object, ignoring case.
                changeExpressions(mellerexExpression, chikuExpression);
            }
            else if (nextShape.GetType() == typeof(Timer))
            {
                // Timer, PrizeDeductor, CharacterTransition and PropsChanger shapes are only
                // logged, and nothing in these branches queues another job.
                Debug.Log("Timer====" + nextShape.GetTime());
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
                SoundEffect sfx = (SoundEffect)nextShape;
                recieveSoundSfx(sfx.getFileName(), sfx.getAction(), sfx.isInLoop());
                Debug.Log("SoundEffect====" + nextShape.GetText());
            }
            else if (nextShape.GetType() == typeof(RectSceneChanger))
            {
                Debug.Log("rectscenechagaer====" + nextShape.GetText());
                // Starts at most one fade. Control comes back through readAfetrFader.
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
                // Only the "spot1" mapping has an effect; see recieveclearSpot.
                recieveclearSpot(((ClearSpot)nextShape).getSpotMapping());
            }
            else if (nextShape.GetType() == typeof(BgSelector))
            {
                Debug.Log("BgSelector====");
                receiveBgSelector(((BgSelector)nextShape).getBgName(), ((BgSelector)nextShape).getSpotMapping(), ((BgSelector)nextShape).isReset());
            }

            // Cleared after every dispatch, so a shape is not processed twice even if no branch
            // matched.
            reset = false;
        }

        // The pans run every frame, independent of reset, until each one reaches its threshold.
        if (isDecisionReceive)
        {
            panOut();
        }

        if (isDecisionSelected)
        {
            panIn();
        }
    }

    /// <summary>
    /// Lerp clamps t to 1, so each call returns the target outright. Each frame moves both offsets
    /// of Bg up by 10, tables by 12 and tableBar by 20, which shifts each rect's anchored y by the
    /// same amount. From y = 0, Bg reaches 140 on the 14th call, and the 15th call sees 140 &gt;
    /// 130 and stops.
    /// </summary>
    public void panOut()
    {
        Debug.Log(Bg.anchoredPosition.y);

        if (Bg.anchoredPosition.y > 130)
        {
            isDecisionReceive = false;
            return;
        }

        Bg.offsetMin = Vector2.Lerp(Bg.offsetMin, Bg.offsetMin + new Vector2(0, 10), 10);
        Bg.offsetMax = Vector2.Lerp(Bg.offsetMax, Bg.offsetMax + new Vector2(0, 10), 10);

        tables.offsetMin = Vector2.Lerp(tables.offsetMin, tables.offsetMin + new Vector2(0, 12), 10);
        tables.offsetMax = Vector2.Lerp(tables.offsetMax, tables.offsetMax + new Vector2(0, 12), 10);

        tableBar.offsetMin = Vector2.Lerp(tableBar.offsetMin, tableBar.offsetMin + new Vector2(0, 20), 20);
        tableBar.offsetMax = Vector2.Lerp(tableBar.offsetMax, tableBar.offsetMax + new Vector2(0, 20), 20);
    }

    /// <summary>
    /// Mirror of panOut with negative steps. From 140, Bg reaches 10 after 13 calls, which is not
    /// below 10, so a 14th call moves it to 0 and the 15th stops. The layers return to their
    /// starting positions.
    /// </summary>
    public void panIn()
    {
        Debug.Log(Bg.anchoredPosition.y);
        if (Bg.anchoredPosition.y < 10)
        {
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


    /// <summary>
    /// Relies on the dictionaries built in OnEnable, since the arrays are walked by length but read
    /// through the dictionaries.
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
    }

    //set Text and selected option for decision
    public void setSelectedOption(int option)
    {
        selectedIndex = option;
    }
    public void setSelectedText(string text)
    {
        selectedText = text;
    }

    /// <summary>
    /// Order matters: the next shape is chosen and its job queued while nextShape is still the
    /// Decision. Only then are the option panel and its buttons removed.
    /// </summary>
    public void send()
    {
        isDecisionSelected = true;
        isDecisionPresent = false;

        setnextShpeFromDecieson();

        optionRect.SetActive(false);

        removePrevDecisions();
    }

    //Set next shape from decision
    public void setnextShpeFromDecieson()
    {
        // nextShape must still be the Decision shown by receiveDecieson, and selectedIndex must
        // lie within its node list.
        Decision decision = (Decision)nextShape;
        ArrayList decisionNodesList = decision.GetDecisionNodes();

        DecisionNode decisionNode = (DecisionNode)decisionNodesList[selectedIndex];
        int id = decisionNode.GetOutConnector().GetConnectedInConnectorID();

        prevshape = nextShape;
        // If no scene has the id, nextShape becomes null and the handler's current shape stays
        // unchanged. A job is still queued below for that current shape.
        nextShape = findShape(id);

        if (nextShape != null)
        {
            if (nextShape.GetType() == typeof(RectSceneShape))
            {
                // A single-element scene shape reached from a Decision gets a job timed by the
                // connector's own time. It returns early, so lenght is not recalculated for that
                // path.
                if (((RectSceneShape)nextShape).size() == 1)
                {
                    shape.setCurrentShape(nextShape);
                    shape.setParentShape(null);

                    if (prevshape.GetType() == typeof(Decision))
                    {
                        job.ReadNextShape sceneReadNext = new job.ReadNextShape(readNextShapeFromJob);
                        job jb = new job(shape, decisionNode.GetOutConnector().GetTime(), sceneReadNext, true, lenght, clipsDictionary);
                        StartGame.instance.jobsList.Add(jb);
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
        // Reset to 0 so a non-dialogue shape after the decision does not inherit the last
        // voice-over length.
        lenght = 0;
        if (shape.getCurrentShape().GetType() == typeof(Dialogue))
        {
            lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
        }

        job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);
        // Unlike the early return above, this job starts with time 0.
        job jobb = new job(shape, 0, readNext, true, lenght, clipsDictionary);

        StartGame.instance.jobsList.Add(jobb);
    }

    public void setnextShpeFromSceneChanger()
    {
        // Taken only while nextShape is still the RectSceneChanger that started the fade;
        // otherwise nothing is queued.
        fromReadAfterFader = true;

        if (nextShape.GetType() == typeof(RectSceneChanger))
        {
            RectSceneChanger changer = (RectSceneChanger)nextShape;
            int id = changer.getOutConnector().GetConnectedInConnectorID();
            nextShape = findShape(id);

            if (nextShape != null)
            {
                shape.setCurrentShape(nextShape);
                shape.setParentShape(null);
            }
            lenght = 0;
            if (shape.getCurrentShape().GetType() == typeof(Dialogue))
            {
                lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
            }

            job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);
            job jobb = new job(shape, 0, readNext, true, lenght, clipsDictionary);

            StartGame.instance.jobsList.Add(jobb);
        }
    }
    public void scenechangerLoading()
    {

    }


    public void removePrevDecisions()
    {
        // Destroy is deferred to the end of the frame, so childCount does not shrink during the
        // loop and every option child is destroyed.
        for (int i = 0; i < optionContainer.transform.childCount; i++)
        {
            Destroy(optionContainer.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Linear search over the substory's scenes that returns the first shape with a matching id, or
    /// null when none matches.
    /// </summary>
    public APShapeElement findShape(int id)
    {
        APShapeElement shapeElement;
        SubStory subs = shape.getSubstories();
        ArrayList scenesList = subs.GetScenes();
        for (int j = 0; j < scenesList.Count; j++)
        {
            shapeElement = (APShapeElement)scenesList[j];
            if (shapeElement.GetId() == id)
            {
                return shapeElement;
            }

        }

        return null;
    }

    //When we Gameover
    public void GameOver()
    {
        // The interstitial ad request comes before the game-over panel is shown. GameWin uses the
        // same order.
        HeyzapController.instance.ShowIntertialAds();
        gameOverobj.SetActive(true);
    }

    //When we win
    public void GameWin()
    {
        HeyzapController.instance.ShowIntertialAds();
        gameWinobj.SetActive(true);
    }

    /// <summary>
    /// "room_bg" ends this chat: music stops, Update stops dispatching and the room background
    /// object turns on. "mock_2" continues by queueing a job for the current shape. Any other name
    /// queues nothing.
    /// </summary>
    public void receiveBgSelector(string bgname, string spot, bool isreset)
    {
        if (bgname.Equals("room_bg"))
        {
            audioBg.Stop();

            isChathandlerComplete = true;
            startMissions.instance.ObjRoomBg.SetActive(true);
        }
        else if (bgname.Equals("mock_2"))
        {
            job.ReadNextShape readNext = new job.ReadNextShape(readNextShapeFromJob);
            job jb = new job(shape, shape.getCurrentShape().GetTime(), readNext, true, lenght, clipsDictionary);
            StartGame.instance.jobsList.Add(jb);
        }
    }

    /// <summary>
    /// The while loop finishes inside one call, so the character jumps in 0.1 steps to just past
    /// -540 within a single frame. From x = 0 that is about 5400 iterations. A start at or left of
    /// -540 skips the loop, and the object is destroyed only when x ends strictly below -540.
    /// </summary>
    public void recieveclearSpot(string spotID)
    {
        if (spotID.Equals("spot1"))
        {
            Vector3 pos = mellerex.transform.localPosition;
            while (pos.x > -540)
            {
                pos.x -= 0.1f;
                mellerex.transform.localPosition = pos;
            }
            if (pos.x < -540)
            {
                mellerex.SetActive(false);
                DestroyImmediate(mellerex);
            }
        }
        Debug.Log("width ==="+Screen.width);

    }

    public void recieveSoundSfx(string filename, int action, bool isInloop)
    {

    }

    /// <summary>
    /// One header is built per entry in texts. The icons and prizes arrays must be at least as
    /// long, and child 0, 1 and 2 must be the image, text and prize fields.
    /// </summary>
    public void receivegift(APShapeElement nextshape)
    {
        giftObj.SetActive(true);

        RectGift gift = (RectGift)nextshape;
        string[] icons = gift.getIcons();
        string[] prizes = gift.getPrizes();
        string[] texts = gift.getTexts();

        for (int i = 0; i < texts.Length; i++)
        {
            GameObject headerObj = Instantiate(giftBoxheader);
            headerObj.SetActive(true);

            headerObj.transform.GetChild(1).GetComponent<Text>().text = texts[i];
            headerObj.transform.GetChild(2).GetComponent<Text>().text = prizes[i];

            Sprite spr = Resources.Load<Sprite>("Images/" + icons[i]);
            headerObj.transform.GetChild(0).GetComponent<Image>().sprite = spr;

            // Setting transform.parent keeps the world scale, so localScale is reset to one
            // afterwards to match the container.
            headerObj.transform.parent = giftBox.transform;
            headerObj.transform.localScale = Vector3.one;


        }

    }

    public void receiveScenChanger(string text)
    {
        // istrue is cleared on enable, so each play of the episode starts one fade.
        if (!istrue)
        {
            istrue = true;
            Initiate.Fade(scene, myColor, 0.5f, atexture, text);
        }
    }

    /// <summary>
    /// Options are numbered in node-list order, which is the index setnextShpeFromDecieson uses to
    /// pick the node.
    /// </summary>
    public void receiveDecieson(APShapeElement nexshape)
    {

        Decision decision = (Decision)nexshape;
        ArrayList decisionNodesList = decision.GetDecisionNodes();
        decisionObjects = new GameObject[decisionNodesList.Count * 2];

        //accept decision.
        optionRect.SetActive(true);
        int optionIndex = 0;
        foreach (DecisionNode decisionNode in decisionNodesList)
        {
            string text = decisionNode.GetText();
            GameObject obj = Instantiate(OptionObj[0]);
            obj.SetActive(true);
            obj.transform.parent = optionContainer.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.GetChild(0).GetComponent<Text>().text = text;
            obj.GetComponent<options>().setText(text);
            obj.GetComponent<options>().setIndex(optionIndex++);

        }
    }

    void screenPaning()
    {
    }
    /// <summary>
    /// The short wait gives the layout time to compute the panel's height. The panel is then placed
    /// with its anchored y equal to that height.
    /// </summary>
    IEnumerator SetOption()
    {
        yield return new WaitForSeconds(0.02f);
        float optionRectHeight = optionRect.GetComponent<RectTransform>().rect.height;
        optionRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, optionRectHeight);
    }

    /// <summary>
    /// The last four characters of the voice-over are dropped, so "line1.wav" loads
    /// "sounds/coffeshopSounds/line1". A string shorter than four characters makes Substring throw.
    /// </summary>
    public void recieveMellerex(string str, string spotmapping, string spotid, int type, string voiceover)
    {

        if (voiceover != null)
        {
            voiceover = voiceover.Substring(0, voiceover.Length - 4);
        }
        audio.clip = Resources.Load<AudioClip>("sounds/coffeshopSounds/" + voiceover);
        if (audio.clip != null)
        {
            audio.Play();
        }


        // type selects the bubble style and must be a valid index into mellerexBubbles.
        mellerexBubblesDictonary[type].SetActive(true);
        mellerexBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;

    }

    /// <summary>
    /// Same flow as recieveMellerex, but for Chiku's bubbles. type must be a valid index into
    /// chikuBubbles.
    /// </summary>
    public void recieveChiku(string str, string spotmapping, string spotid, int type, string voiceover)
    {
        if (voiceover != null)
        {
            voiceover = voiceover.Substring(0, voiceover.Length - 4);
        }

        audio.clip = Resources.Load<AudioClip>("sounds/coffeshopSounds/" + voiceover);
        if (audio.clip != null)
        {
            audio.Play();
        }

        chikuBubblesDictonary[type].SetActive(true);
        chikuBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;

    }

    //change expressions.
    public void changeExpressions(string anshulex, string chikuEx)
    {
        Debug.Log("mellerex express ===" + anshulex);
        Debug.Log("chiku express ===" + chikuEx);
        anshulex = anshulex.ToLower();
        chikuEx = chikuEx.ToLower();

        //mellerex
        for (int i = 0; i < mellerexExpressions.Length; i++)
        {
            mellerexExpressions[i].SetActive(false);
        }
        mellerexExp[anshulex].SetActive(true);

        //chiku
        for (int i = 0; i < chikuExpressions.Length; i++)
        {
            chikuExpressions[i].SetActive(false);
        }
        chikuExp[chikuEx].SetActive(true);

    }

    void SetScrollRect()
    {
    }

    /// <summary>
    /// The callback only records the shape and raises reset. The actual handling happens in the
    /// next Update.
    /// </summary>
    public void readNextShapeFromJob(shapeHandler chat)
    {
        nextShape = chat.getCurrentShape();
        parentShape = chat.getParentShape();
        this.reset = true;


    }

    /// <summary>
    /// Called when a fade completes, which lets Update set isfader and then follows the scene
    /// changer to its next shape.
    /// </summary>
    public void readAfetrFader(shapeHandler chat)
    {
        fromReadAfterFader = true;
        setnextShpeFromSceneChanger();

    }

    public void clickOnReplayGameOver()
    {
    }


    /// <summary>
    /// Pausing is blocked while settings are open or while the current shape is a fade, a
    /// background change, a game over or a win. Each press toggles the pause panel and the shared
    /// pause flags together.
    /// </summary>
    public void pauseGame()
    {
        if (!startMissions.instance.isSettingClicked && nextShape.GetType() != typeof(RectSceneChanger) && nextShape.GetType() != typeof(BgSelector) && nextShape.GetType() != typeof(GameOver) && nextShape.GetType() != typeof(GameWin))
        {

            if (pauseGameobj.activeSelf == true)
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

    public void ClickSettingIcon()
    {
        // Mirrors pauseGame, with isPauseClicked blocking settings so that the two panels cannot
        // be open at once.
        if (!startMissions.instance.isPauseClicked && nextShape.GetType() != typeof(RectSceneChanger) && nextShape.GetType() != typeof(BgSelector))
        {
            if (settingGameobj.activeSelf == true)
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

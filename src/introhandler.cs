/*
 * Plays the scripted intro by walking a story, one shape at a time, through job objects kept in
 * StartGame.instance.jobsList. Start reads the story into a shapeHandler and queues the first job.
 * Every job built here gets readNextShapeFromJob as its callback, which stores the next shape and
 * raises reset. Update then handles that shape once, choosing by its exact runtime type: it can
 * show a speech bubble with voice-over, switch expressions, move or remove a character, fill the
 * gift box, start Initiate.Fade, or hand over to startGAmeobj. UI choices reach
 * setnextShpeFromDecieson through setSelectedOption and send. shapeHandler holds the story
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


public class introhandler : MonoBehaviour
{
    public  const int mellerexIndex=0;
    public const int thakurIndex = 1;
    public const int chaukaIndex = 2;
      public Transform srcTranssform;
      public Transform destTranssform;
      public GameObject girlObject;
    public GameObject startGAmeobj;
	public Texture atexture;

    public GameObject loadingGameobj;
	
	public GameObject gameOverobj;
	
	public GameObject gameWinobj;

    public GameObject pauseGameobj;


    //Screen Panning
    public RectTransform Bg;  
    public RectTransform tables;
    public RectTransform tableBar;
       float top;
       float bottom;
  //all the bubbles
    public GameObject[] mellerexBubbles;
    /// <summary>
    /// Keyed by each bubble's index in mellerexBubbles and filled in Start; recieveMellerex uses a
    /// dialogue's type number as the key, so types must run from 0 to the array length minus one.
    /// </summary>
    private Dictionary<int, GameObject> mellerexBubblesDictonary;

    public GameObject[] thakurBubbles;
    private Dictionary<int, GameObject> thakurBubblesDictonary;

    public GameObject[] chaukaBubbles;
    private Dictionary<int, GameObject> chaukaBubblesDictonary;

    public GameObject[] mellerexExpressions;
    public GameObject[] chikuExpressions;
    /// <summary>
    /// Keyed by the lowercased GameObject name and filled in Start; changeExpressions lowercases
    /// its input so mixed-case names in the story still match.
    /// </summary>
    Dictionary<string, GameObject> mellerexExp;
    Dictionary<string, GameObject> chikuExp;
    public GameObject[] chaukaExpressions;
    public GameObject[] thakurExpressions;
    Dictionary<string, GameObject> chaukaExp;
    Dictionary<string, GameObject> thakurExp;

    
 
    /// <summary>
    /// One-shot flag set when a scene changer advances the story; the next shape Update handles
    /// turns it into isfader and clears it.
    /// </summary>
    public bool fromReadAfterFader;
    /// <summary>
    /// Static, so the true value set by clickSkip outlives this component and later scene loads.
    /// </summary>
    public static bool isSkip;
    public string scene;
    public Color myColor;
    public Animator anim;
    public GameObject spot2;
    public GameObject spot3;

    public GameObject giftBoxheader;
    public GameObject giftObj,giftBox;

    public GameObject fade;

    public GameObject sceneChanger;

    public GameObject SendObj;
    public GameObject RecieveObj;

    public GameObject mellerex;
    public GameObject Chiku;
    public StoryPicker stropick;
    public APShapeElement nextShape;
    public APShapeElement parentShape;
    shapeHandler cuureshape;


    public GameObject[] OptionObj;
    public GameObject optionRect;
    public GameObject optionContainer;
	
	 /// <summary>
	 /// Assigned in OnEnable, so it points at the most recently enabled introhandler.
	 /// </summary>
	 public static introhandler Instance = null;
	
	
	 /// <summary>
	 /// While true, Update leaves reset raised, so the pending shape is handled on the first frame
	 /// after unpausing.
	 /// </summary>
	 public static bool isPause = false;

    //sound stuff
    public AudioSource audio;
    public AudioSource audioBg, audioSfx;
    public AudioClip[] clips;

    /// <summary>
    /// Clip name to clip length in seconds, built in Start from clips and passed to every job
    /// created here.
    /// </summary>
    private Dictionary<string, float> clipsDictionary;


    /*START OFTHE TEMPLATE*/

    public shapeHandler shape;

    /// <summary>
    /// Voice-over length given to the next job created; it keeps the last value set until a
    /// Dialogue or setnextShpeFromSceneChanger replaces it.
    /// </summary>
    float lenght;

    /// <summary>
    /// Stays -1 until setSelectedOption runs; send uses it as an index into the decision's nodes,
    /// so -1 there throws.
    /// </summary>
    int selectedIndex = -1;

    /// <summary>
    /// Target local position for girlObject during a character transition, set once in Start.
    /// </summary>
    Vector3 positionA;
    Vector3 positionB;
    float journeyLength;
    /// <summary>
    /// Raised by readNextShapeFromJob and lowered at the end of the handling block in Update, so
    /// each delivered shape is processed exactly once.
    /// </summary>
    public bool reset;

    bool isDecisionReceive;
    bool isDecisionSelected;

    bool isReceiveCharacterTransition;

    string selectedText;

    APShapeElement prevshape;

    /// <summary>
    /// istrue lets receiveScenChanger start a fade only once, because nothing in this class sets it
    /// back to false.
    /// </summary>
    public bool isfader,istrue;

    GameObject[] decisionObjects;

    // Use this for initialization
    void Start()
    {
        // Each pass removes the element at i and then steps i back, so the loop keeps taking index
        // 0 until the list is empty; every old job is disposed before it is dropped.
        for(int i = 0; i < StartGame.instance.jobsList.Count; i++)
        {
            job objJob = (job)StartGame.instance.jobsList[i];
            objJob.DisposeJob();
            StartGame.instance.jobsList.Remove(StartGame.instance.jobsList[i]);
            i--;
        }
        // Writes rmsIntro = 1 to PlayerPrefs as soon as the intro starts, before any story is
        // read.
        PlayerPrefs.SetInt("rmsIntro", 1);
        positionA = new Vector3(900, -100, 0);
        // The loop flag is set even if Resources finds no clip, but Play runs only when a clip was
        // loaded.
        audioBg.clip = Resources.Load<AudioClip>("sounds/sam.2");
        audioBg.loop = true;
        if (audioBg.clip != null)
        {
            audioBg.Play();
        }

        clipsDictionary = new Dictionary<string, float>();
        clipsDictionary.Clear();
        // Dictionary.Add throws ArgumentException if two clips share a name, which stops Start
        // before the story is read.
        for (int i = 0; i < clips.Length; i++)
        {
            clipsDictionary.Add(clips[i].name, clips[i].length);
        }

        mellerexBubblesDictonary = new Dictionary<int, GameObject>();
        mellerexBubblesDictonary.Clear();

        // Keys are the array positions 0 to n-1, which clearChatObjects relies on when it walks
        // the arrays by length.
        for (int i = 0; i < mellerexBubbles.Length; i++)
        {
            mellerexBubblesDictonary.Add(i, mellerexBubbles[i]);
        }

        thakurBubblesDictonary = new Dictionary<int, GameObject>();
        thakurBubblesDictonary.Clear();
        for (int i = 0; i < thakurBubbles.Length; i++)
        {
            thakurBubblesDictonary.Add(i, thakurBubbles[i]);
        }

        chaukaBubblesDictonary = new Dictionary<int, GameObject>();
        chaukaBubblesDictonary.Clear();
        for (int i = 0; i < chaukaBubbles.Length; i++)
        {
            chaukaBubblesDictonary.Add(i, chaukaBubbles[i]);
        }

        //expmanagaement
        mellerexExp = new Dictionary<string, GameObject>();
        mellerexExp.Clear();
        // Names are lowercased before insertion, so two expressions whose names differ only in
        // case throw ArgumentException here.
        for (int i = 0; i < mellerexExpressions.Length; i++)
        {
            mellerexExp.Add(mellerexExpressions[i].name.ToLower(),mellerexExpressions[i]);
        }

        chaukaExp = new Dictionary<string, GameObject>();
        chaukaExp.Clear();
        for (int i = 0; i < chaukaExpressions.Length; i++)
        {
            chaukaExp.Add(chaukaExpressions[i].name.ToLower(), chaukaExpressions[i]);
        }

        thakurExp = new Dictionary<string, GameObject>();
        thakurExp.Clear();
        for (int i = 0; i < thakurExpressions.Length; i++)
        {
            thakurExp.Add(thakurExpressions[i].name.ToLower(), thakurExpressions[i]);
        }

        chikuExp = new Dictionary<string, GameObject>();
        chikuExp.Clear();
        for (int i = 0; i < chikuExpressions.Length; i++)
        {
            chikuExp.Add(chikuExpressions[i].name.ToLower(), chikuExpressions[i]);
        }

       

        // Reads the intro story into the shapeHandler; findShape and every later job use this same
        // object as the story position.
        shape = StoryPicker.getInstance().ReadStory("introTextFinal1", 0, 0,"native");

        if (shape.getCurrentShape().GetType() == typeof(Dialogue))
        {
            // The voice-over clip length is passed to the job as the time to wait. Clips are named
            // without the voice-over's four-character extension, as job and the receive methods
            // look them up; a name with no matching clip throws KeyNotFoundException.
            string voiceover = ((Dialogue)shape.getCurrentShape()).getVoiceOver();
            lenght = clipsDictionary[voiceover.Substring(0, voiceover.Length - 4)];
        }

        // The first job waits for the current shape's own time, and the callback is passed both to
        // the constructor and to setReadNextShape.
        job firstJob = new job(shape, shape.getCurrentShape().GetTime(), readNextShapeFromJob, true, lenght, clipsDictionary);
        firstJob.setReadNextShape(readNextShapeFromJob);
        StartGame.instance.jobsList.Add(firstJob);
    }

    void OnDisable()
    {
        // Disposes every queued job and then clears the shared list, so no job created here
        // survives the component being disabled.
        for(int i = 0; i < StartGame.instance.jobsList.Count; i++)
        {
            job objJob = (job)StartGame.instance.jobsList[i];
            objJob.DisposeJob();
        }
        StartGame.instance.jobsList.Clear();
        // Stops audio only when a source and clip exist, so disabling before any clip was loaded
        // does not touch a null source.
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
        // Runs each time the component is enabled, before Start on the first enable.
        Instance = this;
    }

    public void configureChat(string chatId, shapeHandler chat)
    {
    }

   
    
    /// <summary>
    /// Queues a job for the current shape, using its time and the length left in lenght from the
    /// last update.
    /// </summary>
    public void loading()
    {
        job jb = new job(shape, shape.getCurrentShape().GetTime(), readNextShapeFromJob, true, lenght, clipsDictionary);
        jb.setReadNextShape(readNextShapeFromJob);
        StartGame.instance.jobsList.Add(jb);
    }

    // Update is called once per frame
    void Update()
    {
        // Shapes are handled here rather than in the job callback, so all scene changes happen on
        // Unity's update loop.
        if (reset && isPause==false)
        {
            // Turns the one-shot scene-changer flag into isfader for the first shape handled after
            // the fade.
            if (fromReadAfterFader == true )
            {
                isfader = true;
                fromReadAfterFader = false;
            }

            // Type checks use exact GetType equality, so a subclass of any listed shape type
            // matches none of the branches.
            if (nextShape.GetType() == typeof(Decision))
            {
                // Bubbles are hidden before the decision hands control to startGAmeobj.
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
				GameWin();
				Debug.Log("GameWin====" + nextShape.GetText());
			}
            else if (nextShape.GetType() == typeof(Dialogue))
            {
                clearChatObjects();
                string spotMappingString=null;
                string spotMappingString1 =null;
                string spotMappingString2 =null;
                string[] splitArray = null;
                string mellerexEx =null;
                string[] splitArray1 = null;
                string chikuEx = null;
                string[] splitArray2 = null;
                string thakurEx = null;

                // Any parse failure lands in the empty catch, and names parsed before it are kept.
                // For "a:happy,b:sad" mellerexEx is happy, thakurEx is sad and chikuEx stays null.
                // An entry with no colon throws at index 1 and leaves that name and all later ones
                // null. A null mapping id throws on Split and leaves all three null.
                try
                {
                    // The expected format is "name:expr,name:expr,name:expr". Positions 0, 1 and 2
                    // map to mellerex, thakur and chiku. Anything left of the colon is ignored, and
                    // entries past index 2 are dropped.
                    string[] splittedSpotData = ((Dialogue)nextShape).getSpotMappingId().Split(',');
                   Debug.Log("mapping text==="+( ((Dialogue)nextShape).getSpotMappingId()));
                    for (int i = 0; i < splittedSpotData.Length; i++)
                    {

                        switch (i)
                        {
                            case 0:
                                spotMappingString = splittedSpotData[i];
                                splitArray = spotMappingString.Split(':');
                                mellerexEx = splitArray[1];
                               Debug.Log("mellerexMappingText===" + mellerexEx);
                                break;
                            case 1:
                                spotMappingString1 = splittedSpotData[i];
                                splitArray2 = spotMappingString1.Split(':');
                                thakurEx = splitArray2[1];
                               Debug.Log("thakurMappingText===" + thakurEx);
                                break;
                            case 2:
                                spotMappingString2 = splittedSpotData[i];
                                splitArray1 = spotMappingString2.Split(':');
                                chikuEx = splitArray1[1];
                               Debug.Log("chikuMappingText===" +chikuEx);
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                }
                  // Only these three spot ids show a bubble; any other id, or null, shows none but
                  // still changes expressions below.
                  string id = ((Dialogue)nextShape).getSpotId();  
                   if(id!=null)
                   {
                        if (id.Equals ("s4_msg"))
                        {
                            recieveMellerex(((Dialogue)nextShape).GetText(), string.Empty, id, ((Dialogue)nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
                        }
                        else if(id.Equals ("s6_msg"))
                        {
                            recieveThakur( nextShape.GetText (), string.Empty, id, ((Dialogue) nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
                        }
                        else if(id.Equals ("s7_msg"))
                        {
                            recieveChauka( nextShape.GetText (), string.Empty, id, ((Dialogue) nextShape).getTypeOfDialog(), ((Dialogue)nextShape).getVoiceOver());
                        }
                   }
                   Debug.Log("dialog====" + nextShape.GetText());

                    // Null names leave that character's expression unchanged.
                    changeExpressions(mellerexEx,chikuEx,thakurEx);
            }
            else if (nextShape.GetType() == typeof(Timer))
            {
                // Timer, PrizeDeductor and PropsChanger shapes are only logged, and no job is
                // queued for them here.
                Debug.Log("Timer====" + nextShape.GetTime());
            }
            else if (nextShape.GetType() == typeof(PrizeDeductor))
            {
                Debug.Log("PrizeDeductor====" + nextShape.GetText());
            }
            else if (nextShape.GetType() == typeof(CharacterTransition))
            {
                clearChatObjects();
                Debug.Log("CharacterTransition====" + nextShape.GetText());
                // Once set, the flag stays true within this class, so the move at the end of
                // Update runs every frame after the first transition.
                isReceiveCharacterTransition = true;
                receiveCharacterTransition();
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
                // Only the first scene changer starts a fade; the story moves on later through
                // readAfetrFader or setnextShpeFromSceneChanger.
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
                // Only the background name drives the outcome; see receiveBgSelector for which
                // names queue another job.
                receiveBgSelector(((BgSelector)nextShape).getBgName(),((BgSelector)nextShape).getSpotMapping(),((BgSelector)nextShape).isReset());

            }

            // Lowered only after the shape is handled, so a shape that throws above stays pending
            // and is retried next frame.
            reset = false;
        }


        if (isReceiveCharacterTransition == true)
        {
            // t is 4 divided by the remaining distance, so each frame moves exactly 4 units. At a
            // distance of 400, t is 0.01 and the step is 4. Below 4 units, t passes 1 and
            // Vector3.Lerp clamps it, so the girl snaps onto positionA.
            journeyLength = Vector3.Distance(girlObject.transform.localPosition,positionA);
            float speed = 4f;
            float fracJourney = speed / journeyLength;
            girlObject.transform.localPosition = Vector3.Lerp(girlObject.transform.localPosition, positionA, fracJourney);
        }
    }

    /// <summary>
    /// Indexes the dictionaries by array length, so Start must have filled them first or this
    /// throws KeyNotFoundException.
    /// </summary>
    public void clearChatObjects()
    {
        for (int i = 0; i < mellerexBubbles.Length; i++)
        {
            mellerexBubblesDictonary[i].SetActive(false);
        }

        for (int i = 0; i < chaukaBubbles.Length; i++)
        {
            chaukaBubblesDictonary[i].SetActive(false);
        }

        for (int i = 0; i < thakurBubbles.Length; i++)
        {
            thakurBubblesDictonary[i].SetActive(false);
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
        // The next shape is worked out from the still-visible decision before the option panel is
        // hidden and its children destroyed.
        isDecisionSelected = true;
        setnextShpeFromDecieson();
        optionRect.SetActive(false);
        removePrevDecisions();
    }

    public void setnextShpeFromDecieson()
    {
        // The cast needs the pending shape to be a Decision; any other type throws
        // InvalidCastException.
        Decision dec = (Decision)nextShape;
        ArrayList decisionNodes = dec.GetDecisionNodes();
        // selectedIndex must be a valid index into this ArrayList; an index of -1 or one past the
        // end throws ArgumentOutOfRangeException.
        DecisionNode node = (DecisionNode)decisionNodes[selectedIndex];
        int nextShape_id = node.GetOutConnector().GetConnectedInConnectorID();
        prevshape = nextShape;


        // When no shape has the target id, the cursor stays where it was and a job is still queued
        // for it below.
        nextShape = findShape(nextShape_id);
        if (nextShape != null)
        {
            if (nextShape.GetType() == typeof(RectSceneShape))
            {
                // A one-element scene reached straight from the decision gets a job that waits for
                // the connector's own time, and the method returns early, skipping the voice-over
                // lookup.
                if (((RectSceneShape)nextShape).size() == 1)
                {
                    shape.setCurrentShape(nextShape);
                    shape.setParentShape(null);

                    if ((prevshape.GetType() == typeof(Decision)))
                    {
                        job.ReadNextShape sceneReadNext = readNextShapeFromJob;

                        job sceneJob = new job(shape, node.GetOutConnector ().GetTime (), sceneReadNext, true, lenght, clipsDictionary);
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
            // The key is the voice-over string exactly as returned, with no suffix removed; a name
            // absent from clipsDictionary throws KeyNotFoundException.
            lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
        }
        job.ReadNextShape readNext = readNextShapeFromJob;
        // A delay of 0 asks for the chosen branch to follow at once. lenght keeps its previous
        // value when the new shape is not a Dialogue.
        job nextJob = new job(shape, 0, readNext, true, lenght, clipsDictionary);
        StartGame.instance.jobsList.Add(nextJob);
    }

    public void setnextShpeFromSceneChanger()
    {
        // Set before the type check, so the flag is raised even when the pending shape is not a
        // scene changer.
        fromReadAfterFader = true;
        if (nextShape.GetType() == typeof(RectSceneChanger))
        {
            RectSceneChanger changer = (RectSceneChanger)nextShape;
            int nextShape_id = changer.getOutConnector().GetConnectedInConnectorID();

            // A missing target leaves the cursor unchanged, and a job is still queued for the
            // current shape.
            nextShape = findShape(nextShape_id);
            if (nextShape != null)
            {
                shape.setCurrentShape(nextShape);
                shape.setParentShape(null);
            }

            // Reset to 0 here, so a non-Dialogue shape after a scene change is queued with no
            // voice-over length.
            lenght = 0;
            if (shape.getCurrentShape().GetType() == typeof(Dialogue))
            {
                lenght = clipsDictionary[((Dialogue)shape.getCurrentShape()).getVoiceOver()];
            }
            job.ReadNextShape readNext = readNextShapeFromJob;
            job nextJob = new job(shape, 0, readNext, true, lenght, clipsDictionary);
            StartGame.instance.jobsList.Add(nextJob);
        }
    }

    public void scenechangerLoading()
    {
    }


    public void removePrevDecisions()
    {
        // Destroy defers removal to the end of the frame, so childCount stays steady and indexing
        // by i reaches every child.
        for (int i = 0; i < optionContainer.transform.childCount; i++)
        {
            Destroy(optionContainer.transform.GetChild(i).gameObject);
        }
    }

    public APShapeElement findShape(int id)
    {
        // Linear search of the current substory's scene list; returns the first shape whose id
        // matches, or null if none does.
        SubStory substory = shape.getSubstories();
        ArrayList scenes = substory.GetScenes();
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
    
	public void GameOver()
	{
		gameOverobj.SetActive (true);
	}
	public void GameWin()
	{
		gameWinobj.SetActive (true);
	}
    public void receiveCharacterTransition()
    {
        // Only activates the girl; the movement toward positionA happens in Update.
        girlObject.SetActive(true);
    }

    public void receiveBgSelector(string bgname,string spot,bool isreset)
    {
        // room_bg stops the music and loads sceneRoom, mock_2 queues a job for the current shape,
        // and any other name queues nothing.
        if(bgname.Equals ("room_bg"))
        {
            audioBg.Stop();
            Application.LoadLevel("sceneRoom");
        }
        else if(bgname.Equals("mock_2"))
        {
            job.ReadNextShape readNext = readNextShapeFromJob;
            job nextJob = new job(shape, shape.getCurrentShape().GetTime(), readNext, true, lenght, clipsDictionary);
            StartGame.instance.jobsList.Add(nextJob);
        }
    }

    public void recieveclearSpot(string spotID)
    {
        if (spotID.Equals("spot1"))
        {
            Vector3 position = mellerex.transform.localPosition;
            // The whole loop runs inside one call, so the character reaches its end point in a
            // single frame; from x = 0 it runs about 5400 steps of 0.1.
            while (position.x > -540f)
            {
                position.x -= 0.1f;
                mellerex.transform.localPosition = position;
            }
            // The destroy needs x strictly below -540, so a character already at exactly -540
            // skips the loop and is kept.
            if (position.x < -540f)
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

    public void receivegift(APShapeElement nextshape)
    {
        giftObj.SetActive(true);
        RectGift rect = (RectGift)nextshape;
        string[] icons = rect.getIcons();
        string[] prizes = rect.getPrizes();
        string[] texts = rect.getTexts();
        
        // One header per text entry; prizes and icons are read at the same index, so each must
        // have at least as many entries as texts.
        for (int i = 0; i < texts.Length; i++)
        {
            GameObject headerObj = Instantiate(giftBoxheader);
            headerObj.SetActive(true);
            headerObj.transform.GetChild(1).GetComponent<Text>().text = texts[i];
            headerObj.transform.GetChild(2).GetComponent<Text>().text = prizes[i];
        
             // Loads Resources/Images/<icon>; a missing sprite yields null, which clears the
             // header's image.
             Sprite icon = Resources.Load<Sprite>("Images/"+ icons[i]);
        
            headerObj.transform.GetChild(0).GetComponent<Image>().sprite = icon;
            // Assigning parent keeps the world transform, so the local scale is reset to one
            // afterwards.
            headerObj.transform.parent = giftBox.transform;
            headerObj.transform.localScale = Vector3.one;
        }
    }

	public void receiveScenChanger(string text)
	{
		// Guarded by istrue, so repeated scene-changer shapes start only one fade.
		if(!istrue)
		{
			istrue=true;
			Initiate.Fade(scene,myColor,0.5f,atexture,text);
		}
	}
    public void receiveDecieson(APShapeElement nexshape)
    {
        audioBg.Stop();
        // Deactivating this object triggers OnDisable, which disposes every queued job and stops
        // both audio sources.
        gameObject.SetActive(false);
        startGAmeobj.SetActive(true);
    }

    void screenPaning()
    {
      
    }

 

    IEnumerator SetOption()
    {
        // The height is read after a 0.02 s wait rather than in the same frame; with a height of
        // 300 the rect is placed at (0, 300).
        yield return new WaitForSeconds(0.02f);
        float optionRectHeight = optionRect.GetComponent<RectTransform>().rect.height;
        optionRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, optionRectHeight);

    }


    public void recieveMellerex(string str, string spotmapping, string spotid, int type,string voiceover)
    {
        if (voiceover != null)
        {
            // Drops the last four characters, so "line1.wav" loads sounds/line1; a name shorter
            // than four characters throws ArgumentOutOfRangeException.
            voiceover = voiceover.Substring(0, voiceover.Length - 4);
        }
        audio.clip = Resources.Load<AudioClip>("sounds/" + voiceover);
        if (audio.clip != null)
        {
            audio.Play();
        }

        // type picks the bubble; a value outside 0 to n-1 throws KeyNotFoundException before any
        // text is set.
        mellerexBubblesDictonary[type].SetActive(true);

        mellerexBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;

    }

    public void recieveChauka(string str, string spotmapping, string spotid, int type,string voiceover)
    {
       

        if(voiceover!=null)
        {
            voiceover = voiceover.Substring(0, voiceover.Length - 4);
        }
        audio.clip = Resources.Load<AudioClip>("sounds/" + voiceover);
        if (audio.clip != null)
        {
            audio.Play();
        }
        chaukaBubblesDictonary[type].SetActive(true);
        chaukaBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;

    }

    public void recieveThakur(string str, string spotmapping, string spotid, int type,string voiceover)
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
        thakurBubblesDictonary[type].SetActive(true);
        thakurBubblesDictonary[type].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = str;

    }

    /// <summary>
    /// Callers pass the names in mellerex, chiku, thakur order, which differs from the mellerex,
    /// thakur, chiku order of the spot mapping.
    /// </summary>
    public void changeExpressions(string anshulex, string chikuEx, string thakurEx)
    {
        Debug.Log("mellerex express ==="+anshulex);
        Debug.Log("chiku express ===" + chikuEx);
        Debug.Log("thakur express ===" + thakurEx);

        // A name the spot mapping left out is null and leaves that character's expression as it is.
        anshulex = anshulex?.ToLower();
        chikuEx = chikuEx?.ToLower();
        thakurEx = thakurEx?.ToLower();



        if (anshulex != null)
        {
            for (int i=0; i< mellerexExpressions.Length; i++)
            {
                mellerexExpressions[i].SetActive(false);
            }
            // Every mellerex expression is hidden before the lookup, so an unknown name throws
            // KeyNotFoundException and leaves none shown.
            mellerexExp[anshulex].SetActive(true);
        }
        


        // The chiku name is matched against chaukaExpressions and chaukaExp.
        if (chikuEx != null)
        {
            for (int i = 0; i < chaukaExpressions.Length; i++)
            {
                chaukaExpressions[i].SetActive(false);
            }
            chaukaExp[chikuEx].SetActive(true);
        }
        


        if (thakurEx != null)
        {
            for (int i=0; i< thakurExpressions.Length; i++)
            {
                thakurExpressions[i].SetActive(false);
            }
            thakurExp[thakurEx].SetActive(true);
        }
    }

    void SetScrollRect()
    {
       
    }

    public void readNextShapeFromJob(shapeHandler chat)
    {
        // The only place reset is raised; the shape is acted on in the next Update, not inside the
        // callback.
        nextShape = chat.getCurrentShape();
        parentShape = chat.getParentShape();
        reset = true;
    }
    public void readAfetrFader(shapeHandler chat)
    {
        // setnextShpeFromSceneChanger raises this same flag again and acts only when the pending
        // shape is a RectSceneChanger.
        fromReadAfterFader = true;
        setnextShpeFromSceneChanger();
    }

    public void clickOnReplayGameOver()
    {
		// Reloads the game scene by name without disposing jobs here; OnDisable handles that when
		// this object is torn down.
		Application.LoadLevel ("mingameScene");
    }

    public void clickSkip()
    {
        // Records the skip through flurryAdapter before stopping audio and handing over to
        // startGAmeobj.
        flurryAdapter.Instance.eventFlurry("intro skipped");
        audioBg.Stop();
        audio.Stop();
        isSkip = true;
        // As in receiveDecieson, deactivation runs OnDisable, which disposes and clears all queued
        // jobs.
        gameObject.SetActive(false);
        startGAmeobj.SetActive(true);
    }
    /*END OF THE TEMPLATE*/
}

/// <summary>
/// Story position passed to every job created here. It holds the playing substory and the current
/// and parent shapes, and introhandler moves it with setCurrentShape and clears the parent on each
/// step.
/// </summary>
public class shapeHandler
{
    /*START OFTHE TEMPLATE*/
    SubStory subStoryPlaying;
    APShapeElement currentShape;
    APShapeElement parentShape;

    ArrayList ItemsRead = new ArrayList();

    public void setSubstories(SubStory subStory)
    {
        subStoryPlaying = subStory;
    }

    public SubStory getSubstories()
    {
        return subStoryPlaying;
    }

    public void setCurrentShape(APShapeElement shape)
    {
        currentShape = shape;
    }

    public void setParentShape(APShapeElement shape)
    {
        parentShape = shape;
    }

    public APShapeElement getCurrentShape()
    {
        return currentShape;
    }

    public APShapeElement getParentShape()
    {
        return parentShape;
    }
    /*END OF THE TEMPLATE*/
}

/*
 * Runs the game's front end by switching GameObjects on and off. Start plays two timed splash
 * screens, then opens either the first intro scene or the title screen, depending on a stored
 * intro counter. From there the player moves through title, player select, mission select and the
 * chosen mission. Coin total, mission unlock flags, the chosen mission and the counters live in
 * PlayerPrefs, and static fields mirror the coin total and settings for other scripts through the
 * static instance. Unity runs OnEnable before Start, so instance, currency and the intro counter
 * are loaded before the splash sequence begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class StartGame : MonoBehaviour
{
    public static int idGenerator = 0;
    public int id = 0;

    /// <summary>
    /// Replaced with a new empty list every time the component is enabled.
    /// </summary>
    public ArrayList jobsList;

    /*custom daya type*/
    public static int story = 0;
    /// <summary>
    /// Each settings group uses 0 for unset, 1 for on and 2 for off; the first field of a group
    /// holds that group's current value and is shared as a static.
    /// </summary>
    public static int storyPefect = 1;
    public static int storyOver = 2;
    public static int music = 0;
    public static int musicOn = 1;
    public static int musicOff = 2;
    public static int facebook = 0;
    public static int facebookOn = 1;
    public static int facebookOff = 2;
    public static int notification = 0;
    public static int notificationOn = 1;
    public static int notificationOff = 2;

    /// <summary>
    /// Points at whichever StartGame was enabled most recently, since OnEnable assigns it.
    /// </summary>
    public static StartGame instance;

    public GameObject objMenuRateus;
    public GameObject objMenuCurrencyHelp;
    public GameObject objMenuReward;
    public GameObject objMenuNotEnoughMoney;



    /// <summary>
    /// Static coin balance; OnEnable replaces it with the stored "rmsAmount", falling back to the
    /// same 2000 when nothing is stored.
    /// </summary>
    public static int totalCurrency = 2000;
    public GameObject objMenuExit;

    public GameObject objStore;



    



    /*seting menu*/
    public GameObject settingGameobj;


    /*chat scene*/
    public GameObject chatScene;
    public GameObject ObjCoffeeshop;
    public GameObject ObjRoomBg;


    /*restaurant*/
    public GameObject Objrestaurent;
    public GameObject ObjrestaurentOver;


    /*paper toss*/
    public GameObject ObjPaperToss;


    /*Tado Game*/
    public GameObject ObjTadoGame;

    /*traffic signal*/
    public GameObject ObjTrafficSignal;

    /*Opra Game*/
    public GameObject ObjCinemaHall;



    public GameObject ObjCarKiss;



    /*Rate us*/
    public GameObject ObjRateUs;

    /*Game Over*/
    public GameObject ObjGameOver;


    /*Game Win*/
    public GameObject ObjGamewin;


    /*Pause Menu*/
    public GameObject ObjPuaseMenu;


    /*Setting Menu*/
    public GameObject ObjSettingMenu;


    /*Mission Three*/
    public GameObject ObjMissionThree;


    public GameObject objraltaraSplash;
    public GameObject objHeadphoneSplash;





    /*Game logic*/

    public GameObject objMinigame;
    public GameObject objMinigameFindBall;



    /*main selection*/
    public GameObject scene1;
    public GameObject objplayerSelected;
    public GameObject objMellerexMission;


    /*first intro*/
    public GameObject introScene1;


    /*rules*/
    public GameObject objRules;


    /*glass mission*/
    public GameObject objSelectGlass;


    /*Inapp*/
    public GameObject objInappPurchase;


    /*Missions*/
    public GameObject objMissions;


    /*audio*/
    public AudioSource audio, audioBg, audioClick;

    /// <summary>
    /// Shared counters; i is the unlock gate read by both mission selectors, and restartCnt and
    /// introCnt are loaded from PlayerPrefs.
    /// </summary>
    public static int i = 0, moneyHelpCnt=0, restartCnt = 0, introCnt = 0;
    string prevTime, currTime;
    TimeSpan diff;

    // Use this for initialization
    void Start()
    {
        flurryAdapter.Instance.eventFlurry("application launch");
        // Whenever the second-mission flag is stored as 1, the third-mission flag is written and
        // saved as well, so selectMission3 will pass its gate.
        if (PlayerPrefs.GetInt("secondMissionUnlocked").Equals(1))
        {
            PlayerPrefs.SetInt("thirdMissionUnlocked", 1);
            PlayerPrefs.Save();
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // GetInt returns 0 for a missing key, so these guards leave the static counters untouched
        // until a nonzero value has been stored.
        if (PlayerPrefs.GetInt("rmsRestart") != 0)
        {
            restartCnt = PlayerPrefs.GetInt("rmsRestart");
        }
        if (PlayerPrefs.GetInt("rmsIntro") != 0)
        {
            introCnt = PlayerPrefs.GetInt("rmsIntro");
        }
        // A counter of 0 plays the full intro, while 1 skips to the title screen; any other stored
        // value starts neither sequence and leaves every screen inactive.
        if (introCnt == 0)
        {
            objraltaraSplash.SetActive(true);
            StartCoroutine(startOfGAme());
        }
        else if (introCnt == 1)
        {
            objraltaraSplash.SetActive(true);
            StartCoroutine(introSkipStart());
        }

    }

    /// <summary>
    /// Shows each splash for three seconds, signs in to game services, and then opens the first
    /// intro scene instead of the title screen.
    /// </summary>
    IEnumerator startOfGAme()
    {
        yield return new WaitForSeconds(3f);
        objraltaraSplash.SetActive(false);
        objHeadphoneSplash.SetActive(true);

        yield return new WaitForSeconds(3f);
        objHeadphoneSplash.SetActive(false);
        PlayGameServices.instance.LoginGPG();
        introScene1.SetActive(true);
    }
    /// <summary>
    /// Uses the same six seconds of splashes and sign-in as startOfGAme but ends on the title
    /// screen.
    /// </summary>
    IEnumerator introSkipStart()
    {
        yield return new WaitForSeconds(3f);
        objraltaraSplash.SetActive(false);
        objHeadphoneSplash.SetActive(true);

        yield return new WaitForSeconds(3f);
        objHeadphoneSplash.SetActive(false);
        PlayGameServices.instance.LoginGPG();
        scene1.SetActive(true);
    }
    void OnDisable()
    {


    }
    /// <summary>
    /// Runs before Start, so it fills in introCnt, instance and totalCurrency that the rest of the
    /// class reads.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.GetInt("rmsIntro") != 0)
        {
            introCnt = PlayerPrefs.GetInt("rmsIntro");
        }

        // Only on a first run, with no intro counter stored, is the current local time saved as a
        // string under "rmstime".
        if (introCnt == 0)
        {
            currTime = DateTime.Now.ToString();
            Debug.Log("time saved===");
            PlayerPrefs.SetString("rmstime", currTime);
        }
        
        jobsList = new ArrayList();

        instance = this;

        // Music is reset to on at each enable, whatever the settings toggles chose earlier.
        music = musicOn;



        totalCurrency = PlayerPrefs.GetInt("rmsAmount", 2000);
        Debug.Log("toatcurrency --1" + totalCurrency);


    }



    // Update is called once per frame
    void Update()
    {
        // Writes the coin total into three labels every frame through fixed child indices, so
        // reordering those UI hierarchies breaks these lookups.
        objMellerexMission.transform.GetChild(2).GetChild(3).GetChild(2).GetComponent<Text>().text = totalCurrency + string.Empty;
        objInappPurchase.transform.GetChild(5).GetChild(2).GetComponent<Text>().text = totalCurrency + string.Empty;
        objStore.transform.GetChild(5).GetChild(2).GetComponent<Text>().text = totalCurrency + string.Empty;

        // The checks below are not exclusive and run top to bottom in one key press. The exit
        // dialog check reads whether the title screen was showing before the press, so closing
        // player select does not also open the dialog. Closing the mission screen reopens player
        // select only after its own check has already passed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // For example, pressing Escape in player select reopens the title screen, but the exit
            // dialog stays closed because onTitleScreen was false; a second press then toggles the
            // dialog.
            bool onTitleScreen = scene1.activeSelf;
            if (objplayerSelected.activeSelf)
            {
                objplayerSelected.SetActive(false);
                scene1.SetActive(true);
                Debug.Log("back ====1");
            }
            if (objMellerexMission.activeSelf)
            {
                objMellerexMission.SetActive(false);
                objplayerSelected.SetActive(true);
                Debug.Log("back ====2");
            }
            if (settingGameobj.activeSelf)
            {
                settingGameobj.SetActive(false);
                Debug.Log("back ====3");
            }
            // Escape during the restaurant or coffee shop scenes opens the pause menu and sets
            // both pause flags on startMissions rather than going back.
            if (Objrestaurent.activeSelf || ObjrestaurentOver.activeSelf || ObjCoffeeshop.activeSelf)
            {
                startMissions.instance.isPauseClicked = true;
                ObjPuaseMenu.SetActive(true);
                startMissions.isPauseEnable = true;
                Debug.Log("back ====1");
            }
            if (onTitleScreen)
            {
                if (objMenuExit.activeSelf)
                {
                    objMenuExit.SetActive(false);
                }
                else
                {
                    objMenuExit.SetActive(true);
                }
                Debug.Log("back ====4");
            }
        }
    }

    /*Reward clicked*/
    public void clickGetReward()
    {
        objMenuReward.SetActive(false);
        // Adds a fixed 500 coins and stores the new total under the same key OnEnable reads, e.g.
        // 2000 becomes 2500.
        totalCurrency = totalCurrency + 500;
        PlayerPrefs.SetInt("rmsAmount", StartGame.totalCurrency);

    }



    /*click start*/
    public void clickStart()
    {
        // Start is ignored while the settings panel is open, so the title screen stays under it.
        if (!settingGameobj.activeSelf)
        {
            scene1.SetActive(false);
            objplayerSelected.SetActive(true);
        }
    }


    /*select character*/
    public void selectCharacterMellerex()
    {
        flurryAdapter.Instance.eventFlurry("charater selected : mellerex");
        objMellerexMission.SetActive(true);


        objplayerSelected.SetActive(false);
    }

    /*Mission1 selected*/

    public void selectMission1()
    {
        flurryAdapter.Instance.eventFlurry("Mission 1 selected");

        // The chosen mission is stored as a string for other scripts to read, and mission one
        // begins in the minigame; clickMingameContinue later moves on to the chat scene.
        PlayerPrefs.SetString("mission", "mission1");
        objplayerSelected.SetActive(false);
        scene1.SetActive(false);
        objMellerexMission.SetActive(false);
        objMinigame.SetActive(true);

    }


    /*mission2 select*/
    public void selectMission2()
    {
        // i is overwritten only when a nonzero flag is stored, and the mission opens only when i
        // equals 1.
        if (PlayerPrefs.GetInt("secondMissionUnlocked") != 0)
        {
            i = PlayerPrefs.GetInt("secondMissionUnlocked");
        }
        if (i == 1)
        {
            flurryAdapter.Instance.eventFlurry("Mission 2 selected");
            PlayerPrefs.SetString("mission", "mission2");
            // Every scene mission two might overlap is deactivated first, so only the chat scene
            // is showing when the mission starts.
            if (chatScene.activeSelf)
            {
                chatScene.SetActive(false);
            }
            if (ObjCoffeeshop.activeSelf)
            {
                ObjCoffeeshop.SetActive(false);
            }
            if (Objrestaurent.activeSelf)
            {
                Objrestaurent.SetActive(false);
            }
            if (ObjRoomBg.activeSelf)
            {
                ObjRoomBg.SetActive(false);
            }
            if (ObjGameOver.activeSelf)
            {
                ObjGameOver.SetActive(false);
            }
            if (ObjGamewin.activeSelf)
            {
                ObjGamewin.SetActive(false);
            }
            if (ObjPuaseMenu.activeSelf)
            {
                ObjPuaseMenu.SetActive(false);
            }
            if (ObjSettingMenu.activeSelf)
            {
                ObjSettingMenu.SetActive(false);
            }

            objplayerSelected.SetActive(false);
            scene1.SetActive(false);
            objMellerexMission.SetActive(false);
            chatScene.SetActive(true);
        }
    }


    /*mission3 select*/
    public void selectMission3()
    {
        if (PlayerPrefs.GetInt("thirdMissionUnlocked") != 0)
        {
            i = PlayerPrefs.GetInt("thirdMissionUnlocked");
        }
        if (i == 1)
        {
            flurryAdapter.Instance.eventFlurry("Mission 3 selected");
            PlayerPrefs.SetString("mission", "mission3");

            // Mission three clears the result and menu overlays plus the four minigame screens
            // before opening the chat scene.
            if (ObjGameOver.activeSelf)
            {
                ObjGameOver.SetActive(false);
            }
            if (ObjGamewin.activeSelf)
            {
                ObjGamewin.SetActive(false);
            }
            if (ObjPuaseMenu.activeSelf)
            {
                ObjPuaseMenu.SetActive(false);
            }
            if (ObjSettingMenu.activeSelf)
            {
                ObjSettingMenu.SetActive(false);
            }
            if (ObjTadoGame.activeSelf)
            {
                ObjTadoGame.SetActive(false);
            }
            if (ObjPaperToss.activeSelf)
            {
                ObjPaperToss.SetActive(false);
            }
            if (ObjTrafficSignal.activeSelf)
            {
                ObjTrafficSignal.SetActive(false);
            }
            if (ObjCinemaHall.activeSelf)
            {
                ObjCinemaHall.SetActive(false);
            }

            objplayerSelected.SetActive(false);
            scene1.SetActive(false);
            objMellerexMission.SetActive(false);
            chatScene.SetActive(true);
        }
    }


    public void clickMingameContinue()
    {
        objMinigame.SetActive(false);
        // Leaving the minigame hides the coffee shop and room backgrounds so the chat scene is not
        // drawn over them.
        if (ObjCoffeeshop.activeSelf)
        {
            ObjCoffeeshop.SetActive(false);
        }
        if (ObjRoomBg.activeSelf)
        {
            ObjRoomBg.SetActive(false);
        }
        chatScene.SetActive(true);
    }
    void OnApplicationQuit()
    {
        OnApplicationPause(true);

    }
    void OnApplicationPause(bool pauseStatus)
    {
    }

    public void selectBack()
    {
        // Same back rules as the Escape key, minus the exit dialog; from the mission screen it
        // lands on player select, because the first check ran while player select was still
        // hidden.
        if (objplayerSelected.activeSelf)
        {
            objplayerSelected.SetActive(false);
            scene1.SetActive(true);
        }
        if (objMellerexMission.activeSelf)
        {
            objMellerexMission.SetActive(false);
            objplayerSelected.SetActive(true);
        }

        if (settingGameobj.activeSelf)
        {
            settingGameobj.SetActive(false);
        }

    }

    public void OnSoundButtonClicked()
    {
        // Any value other than musicOff, including the unset 0, counts as on, so the first press
        // mutes both audio sources; audioClick is never changed.
        if (music == musicOff)
        {
            music = musicOn;
            audio.volume = 1;
            audioBg.volume = 1;
        }
        else
        {
            music = musicOff;
            audio.volume = 0;
            audioBg.volume = 0;
        }
        Debug.Log("Music is : " + music);
    }

    /*music UI change*/
    public void ClickMusic()
    {
        Debug.Log("text====" + settingGameobj.transform.GetChild(4).GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text);
        // The toggle's state is read from its label text, so a label showing anything other than
        // "ON" switches to ON.
        if (settingGameobj.transform.GetChild(4).GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text.Equals("ON"))
        {
            settingGameobj.transform.GetChild(4).GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text = "OFF";
            music = musicOff;
        }
        else
        {
            settingGameobj.transform.GetChild(4).GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text = "ON";
            music = musicOn;
        }
    }


    /*Notification Icon ui change*/
    public void ClickNotifiaction()
    {
        // Notification label sits at child path 4/0/1/1 and follows the same text-driven toggle as
        // ClickMusic.
        if (settingGameobj.transform.GetChild(4).GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text.Equals("ON"))
        {
            settingGameobj.transform.GetChild(4).GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text = "OFF";
            notification = notificationOff;
        }
        else
        {
            settingGameobj.transform.GetChild(4).GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text = "ON";
            notification = notificationOn;
        }
    }


    /*Facebook icon UI change*/
    public void ClickFacebook()
    {
        // Facebook label sits at child path 4/0/2/1 and updates only the static facebook value.
        if (settingGameobj.transform.GetChild(4).GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text.Equals("ON"))
        {
            settingGameobj.transform.GetChild(4).GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = "OFF";
            facebook = facebookOff;
        }
        else
        {
            settingGameobj.transform.GetChild(4).GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = "ON";
            facebook = facebookOn;
        }
    }

    /*Setting okey*/
    public void ClickSettingOk()
    {
        settingGameobj.SetActive(false);
    }


    /*Setting Icon click*/
    public void ClickSettingIcon()
    {
        // Toggles the settings panel, which also blocks clickStart while it is open.
        if (settingGameobj.activeSelf)
        {
            settingGameobj.SetActive(false);
        }
        else
        {
            settingGameobj.SetActive(true);
        }

    }


    /*back click on store*/
    public void backClickedStore()
    {
        objStore.SetActive(false);
    }




    public void exitYes()
    {
        Application.Quit();
    }
    public void exitNo()
    {
        objMenuExit.SetActive(false);
    }



    /// <summary>
    /// Accepting the not-enough-coins prompt closes it and opens the store, so the player can buy
    /// coins.
    /// </summary>
    public void notEnoughYes()
    {
        objMenuNotEnoughMoney.SetActive(false);
        objStore.SetActive(true);
    }
    public void notEnoughNo()
    {
        objMenuNotEnoughMoney.SetActive(false);
    }



    /// <summary>
    /// Opens the store app page first and falls back to the web page if that call throws; either
    /// way the rating prompt closes.
    /// </summary>
    public void rateusYes()
    {
        try
        {
            Application.OpenURL(
                "market://details?id=com.zenvilin.pkp2");
        }
        catch (System.Exception)
        {
            Application.OpenURL(
              "https://play.google.com/store/apps/details?id=com.zenvilin.pkp2&hl=en");
        }
        objMenuRateus.SetActive(false);
    }
    public void rateusNo()
    {
        objMenuRateus.SetActive(false);
    }


}

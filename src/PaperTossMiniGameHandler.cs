/*
 * Runs a paper-toss round in which the paper must be thrown while only the girl, not the bro, is
 * watching. Dismissing the tutorial starts a loop: two doors open, a coroutine places the girl and
 * then the bro at open empty doors and later closes their doors, and the doors reopen to begin the
 * next cycle. Clicking a door that shows the girl plays the paper's throw animation, whose
 * completion calls CheckWinOrLose. A result shows a sign that Update grows in place, and the
 * result reaches Mission3Handler four seconds later. The shared gameEnd flag freezes all door
 * changes once a result starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaperTossMiniGameHandler : MonoBehaviour
{
    public static PaperTossMiniGameHandler Instance;
    /// <summary>
    /// Set when a character is placed and cleared when its door closes; CheckWinOrLose reads both
    /// at the moment the throw animation ends.
    /// </summary>
    public bool isBroWatching,isGirlWatching;

    public List<DoorWindowHandler> allWindowsAndDoors = new List<DoorWindowHandler>();
    public GameObject paperObj;
    private Vector3 initPaperPos;
    public List<Transform> allDoorPositions = new List<Transform>();
    private Vector3 endPaperPos;
    private bool isReadyToMove = false;
    public int countforReturn;
    public GameObject winObj, loseObj;
    private float minJourneyDist = .1f;
    private Vector3 broPostion = Vector3.zero;
    private GameObject resultObj;
    public AudioClip[] clips;
    public AudioSource audio;
    public AudioSource audioBg;
    public GameObject tutorObj;
    private bool isTutorShown;
    /// <summary>
    /// Set by ShowResult; every door and character method then returns early, and OnEnable clears
    /// it for the next round.
    /// </summary>
    private bool gameEnd;
    private float journeyLength;
    private bool canShowResult;

    private void OnEnable()
    {
        Instance = this;
        Mission3Handler.Instance.pauseGameobj.SetActive(false);
        Mission3Handler.Instance.settingGameobj.SetActive(false);
        Mission3Handler.Instance.gameOverobj.SetActive(false);
        Mission3Handler.Instance.gameWinobj.SetActive(false);
        gameEnd = false;
        winObj.SetActive(false);
        loseObj.SetActive(false);
        isReadyToMove = false;
        // Once the tutorial has been dismissed, later enables skip it and start the loop at once.
        if (isTutorShown)
        {
            OnTutorClicked();
        }
		// Clip slots as used here: 0 for door sounds, 1 for a loss, 2 for a win, 3 for the looping
		// background.
		audioBg.clip = clips [3];
		audioBg.loop = true;
		audioBg.Play ();
        if (StartGame.music == StartGame.musicOff)
        {
            audioBg.volume = 0;
        }
        else
        {
            audioBg.volume = 0.4f;
        }
    }

    public void OnTutorClicked()
    {
        tutorObj.SetActive(false);
        // ResetPaperObj returns the paper to this position after every throw.
        initPaperPos = paperObj.transform.position;
        StartCoroutine(LoopEverything());
        isReadyToMove = true;
        isBroWatching = false;
        isGirlWatching = false;
        isTutorShown = true;
    }

    public void OpenRandomDoorsAndWindows()
    {
        if (gameEnd)
        {
            return;
        }

        List<int> openIndices = new List<int>();
        // The two ranges are disjoint, so two different doors open: one among indices 0-2 and one
        // among 3-5.
        openIndices.Add(Random.Range(0, 3));
        openIndices.Add(Random.Range(3, 6));
        for (int i = 0; i < openIndices.Count; i++)
        {
            allWindowsAndDoors[openIndices[i]].SetDoorState(DoorStates.OPEN);
        }
		audio.PlayOneShot (clips [0]);
        ShowCharacters();
    }

    private void ShowGirl(bool show)
    {
        if (gameEnd)
        {
            return;
        }

        List<DoorWindowHandler> list;
        if (show)
        {
            // Only open doors with no occupant qualify, so the girl and the bro end up at
            // different doors.
            list = GetSpecificDoors(DoorStates.OPEN, DoorObj.NONE);
            int index = Random.Range(0, list.Count);
			list [index].SetDoorObj (DoorObj.GIRL);
        }
        else
        {
            list = GetSpecificDoors(DoorStates.OPEN, DoorObj.GIRL);
            int index = Random.Range(0, list.Count);
            list[index].SetDoorState(DoorStates.CLOSE);
        }
        isGirlWatching = show;
    }

    private void ShowBro(bool show)
    {
        if (gameEnd)
        {
            return;
        }

        List<DoorWindowHandler> list;
        if (show)
        {
            list = GetSpecificDoors(DoorStates.OPEN, DoorObj.NONE);
            int index = Random.Range(0, list.Count);
            list[index].SetDoorObj(DoorObj.BRO);
        }
        else
        {
            list = GetSpecificDoors(DoorStates.OPEN, DoorObj.BRO);
            int index = Random.Range(0, list.Count);
            list[index].SetDoorState(DoorStates.CLOSE);
        }
        isBroWatching = show;
    }

    public void CloseAllDoorsAndWindows(){
        if (gameEnd)
        {
            return;
        }

        for (int i = 0; i < allWindowsAndDoors.Count; i++)
        {
            allWindowsAndDoors[i].SetDoorState(DoorStates.CLOSE);
        }
		audio.PlayOneShot (clips [0]);
    }

    public List<DoorWindowHandler> GetSpecificDoors(DoorStates doorState,DoorObj doorObj=DoorObj.NONE)
    {
        List<DoorWindowHandler> doorList = new List<DoorWindowHandler>();
        for (int i = 0; i < allWindowsAndDoors.Count; i++)
        {
            // A door matches only when both its state and its occupant match; with the default
            // NONE the result is the open, empty doors.
            if (allWindowsAndDoors[i].currentDoorState.Equals(doorState) && allWindowsAndDoors[i].currentDoorObj.Equals(doorObj))
            {
                doorList.Add(allWindowsAndDoors[i]);
            }
        }
        return doorList;
    }

    private void ShowCharacters()
    {
        // With paperTossDifficulty 30, a roll of 75 takes the first branch, 40 gives the bro 1.3s,
        // 10 gives 1.8s and 55 gives 1s; a roll of 70 or more is checked first, whatever the
        // difficulty.
        int roll = Random.Range(0,100);
        if (roll >= 70)
        {
            StartCoroutine(ShowCharacterWithDelay(.7f, 3f, .5f, 1f));
        }
        else if (roll < Mission3Handler.Instance.paperTossDifficulty + 20 && roll >= Mission3Handler.Instance.paperTossDifficulty)
        {
            StartCoroutine(ShowCharacterWithDelay(.6f, 3f, 1.3f, 1f));
        }
		else if (roll < Mission3Handler.Instance.paperTossDifficulty)
        {
            StartCoroutine(ShowCharacterWithDelay(.4f, 3f,1.8f, 1f));
        }
        else
        {
            StartCoroutine(ShowCharacterWithDelay(.7f, 3f, 1f, 1f));
        }
    }

    public IEnumerator ShowCharacterWithDelay(float girlInTime,float girlOutTime,float broInTime,float broOutTime)
    {
        // The girl is alone for broInTime, both watch for girlOutTime, then the bro is alone for
        // broOutTime, so a larger broInTime leaves a longer window for a winning throw.
        yield return new WaitForSeconds(girlInTime);
        ShowGirl(true);
        yield return new WaitForSeconds(broInTime);
        ShowBro(true);
        yield return new WaitForSeconds(girlOutTime);
        ShowGirl(false);
        yield return new WaitForSeconds(broOutTime);
        ShowBro(false);
        yield return new WaitForSeconds(1f);
        // Reopening calls ShowCharacters again, so the cycles repeat until gameEnd stops them.
        OpenRandomDoorsAndWindows();
        countforReturn++;
    }

    IEnumerator LoopEverything()
    {
        // The first doors open three seconds after the tutorial is dismissed.
        yield return new WaitForSeconds(3f);
        OpenRandomDoorsAndWindows();
    }

    public void Update()
    {
        if (canShowResult)
        {
            journeyLength = Vector3.Distance(resultObj.transform.GetChild(0).localPosition, Vector3.zero);
            float currDistCovered = 20f;
            // Vector3.Lerp clamps the fraction to 1, so a sign 40 units from its parent's origin
            // moves halfway to half scale each frame, while one within 20 units snaps there.
            float fracJourney = currDistCovered / journeyLength;
            resultObj.transform.GetChild(0).localScale = Vector3.Lerp(resultObj.transform.GetChild(0).localScale, Vector3.one/2, fracJourney);
        }
    }

    private void ResetPaperObj()
    {
        paperObj.transform.position = initPaperPos;
        paperObj.transform.localScale = Vector3.one;
        isReadyToMove = true;
    }

    public void ClickedOnDoor(int clickedObjIndex)
    {
        // Door numbers are 1-based while the list is 0-based; a throw starts only at a door
        // currently showing the girl, only while the paper is idle and the round has no result.
        if (isReadyToMove && !gameEnd && allWindowsAndDoors[clickedObjIndex - 1].currentDoorObj.Equals(DoorObj.GIRL))
        {
            paperObj.GetComponent<PaperObjectHandler>().SetClipAndPlay(clickedObjIndex);
            isReadyToMove = false;
        }
    }

    public void CheckWinOrLose()
    {
        // The bro takes precedence: if both are watching it is a loss; if neither is, there is no
        // result and the paper simply resets for another throw.
        if (isBroWatching)
        {
            StartCoroutine(ShowResult(false));
        }
        else if (isGirlWatching)
        {
            StartCoroutine(ShowResult(true));
        }
        ResetPaperObj();
    }

    private IEnumerator ShowResult(bool result)
    {
        // Set first so the character coroutine, which is still running, can no longer change any
        // door.
        gameEnd = true;
        if (result)
        {
            winObj.SetActive(true);
            resultObj = winObj;
            // The sign is placed at the first open door holding the girl; doorNum is 1-based,
            // hence the minus one.
            resultObj.transform.GetChild(0).position = allDoorPositions[GetSpecificDoors(DoorStates.OPEN, DoorObj.GIRL)[0].doorNum - 1].position;
            audio.PlayOneShot(clips[2]);
        }
        else
        {
            loseObj.SetActive(true);
            resultObj = loseObj;
            resultObj.transform.GetChild(0).position = allDoorPositions[GetSpecificDoors(DoorStates.OPEN, DoorObj.BRO)[0].doorNum - 1].position;
            audio.PlayOneShot(clips[1]);
        }
        // Starting at zero scale lets Update grow the sign toward half size.
        resultObj.transform.GetChild(0).localScale = Vector3.zero;
        canShowResult = true;
        yield return new WaitForSeconds(4f);
        // Reports the result after the four-second display.
        Mission3Handler.Instance.PaperTossGameResult(result);
    }
}

/*
 * On every enable, shows the reward menu when at least 24 hours have passed since the time stored
 * under rmstime, and restamps that time. It then restyles the second and third mission entries
 * under objMissions whose unlock flags in PlayerPrefs equal 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class playerSelection : MonoBehaviour
{
    /// <summary>
    /// One static value is shared by both unlock checks. It is reset before each of them so
    /// neither mission's value leaks into the other check, on this enable or the next.
    /// </summary>
    public static int i = 0;
    public GameObject objMissions;
    private TimeSpan diff;
    private string prevTime, currTime;
    public Sprite secondMissionSprite;
    public string secondMissionText;
    public Sprite thirdMissionSprite;
    public string thirdMissionText;

    private void OnEnable()
    {
        prevTime = PlayerPrefs.GetString("rmstime");
        Debug.Log("time-----prevTime " + prevTime);
        currTime = DateTime.Now.ToString();
        Debug.Log("time-----Current " + currTime);
        // With no stored time, diff keeps its earlier value, which is zero on a first enable, so
        // no reward shows and rmstime is not written.
        if (!string.IsNullOrEmpty(prevTime))
        {
            // Both stamps come from DateTime.ToString and are parsed back with the current
            // culture. A stamp 25 hours old gives TotalHours 25, which opens the reward and moves
            // the stamp to now.
            diff = DateTime.Parse(currTime) - DateTime.Parse(prevTime);
            Debug.Log(" time-----hour----" + diff.TotalHours);
        }
        if (diff.TotalHours >= 24)
        {
            PlayerPrefs.SetString("rmstime", currTime);
            StartGame.instance.objMenuReward.SetActive(true);
        }
        i = 0;
        // GetInt returns 0 for a missing key, and only a stored 1 counts as unlocked; other values
        // leave the entry untouched.
        if (PlayerPrefs.GetInt("secondMissionUnlocked") != 0)
        {
            i = PlayerPrefs.GetInt("secondMissionUnlocked");
        }
        if (i == 1)
        {
            try
            {
                // Entry 1 gets the unlocked sprite, its child 1 is destroyed at the end of the
                // frame, and child 0 shows the mission text in white. A missing child or component
                // drops into the empty catch, which skips the remaining steps for that entry.
                objMissions.transform.GetChild(1).GetComponent<Image>().sprite = secondMissionSprite;
                Transform childObject = objMissions.transform.GetChild(1).GetChild(1);
                Destroy(childObject.gameObject);
                objMissions.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = secondMissionText;
                objMissions.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = Color.white;
            }
            catch (Exception)
            {
            }
        }
        i = 0;
        if (PlayerPrefs.GetInt("thirdMissionUnlocked") != 0)
        {
            i = PlayerPrefs.GetInt("thirdMissionUnlocked");
        }
        if (i == 1)
        {
            try
            {
                // Entry 2 gets the same restyling with the third mission's sprite and text.
                objMissions.transform.GetChild(2).GetComponent<Image>().sprite = thirdMissionSprite;
                Transform childObject = objMissions.transform.GetChild(2).GetChild(1);
                Destroy(childObject.gameObject);
                objMissions.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = thirdMissionText;
                objMissions.transform.GetChild(2).GetChild(0).GetComponent<Text>().color = Color.white;
            }
            catch (Exception)
            {
            }
        }
    }
}

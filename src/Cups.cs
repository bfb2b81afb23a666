/*
 * Runs the glass game's rounds. Enabling the object registers it as Instance, clears isOkSelect
 * and the stored findballfailcount, shows the rules and starts a round; retryClick starts another
 * round. Each round removes the previous glasses, resets total to 30 and hides retry, continue and
 * the arrows. It then clears cupHandler.isClickonCup and clones the glass template three times,
 * giving each clone its place, id, time and a move path from CupsBall's tables.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The glass game: three glasses shuffle and the pick adds its score to total; exactly 90 is perfect.
/// </summary>
public class Cups : MonoBehaviour
{
	public static bool isOkSelect=false;
	public AudioSource audio;
	public AudioSource audioBg;
	public GameObject objSelectGlass;
	public GameObject objRules;
	public static Cups Instance;
	public GameObject continueObj;
	public GameObject retryObj;
	/// <summary>
	/// Under, perfect and over arrows, in that order.
	/// </summary>
	public GameObject[] arrow;
	public GameObject glass;
	/// <summary>
	/// glass_0 adds 30, glass_1 60 and glass_2 90, so starting at 30 makes glass_1 alone the perfect 90.
	/// </summary>
	public int total = startTotal;
	private const int startTotal = 30;

	private string[] glassArray = {"glass_0", "glass_1", "glass_2"};
	/// <summary>
	/// x, y and t hold one entry per glass, so createObject can make at most three.
	/// </summary>
	private static float[] x={332,-15,-348};
	private static float[] y={95,95,95};
	private static int[] t={250,250,250};
	private float[][][] cupXArray = {CupsBall.cup_x1, CupsBall.cup_x2, CupsBall.cup_x3, CupsBall.cup_x4};
	private float[][][] cupYArray = {CupsBall.cup_y1, CupsBall.cup_y2, CupsBall.cup_y3, CupsBall.cup_y4};

	void createObject(int objCnt){
		// One of the four path sets is drawn for the whole round, since Range's int upper bound is
		// excluded; glass j then follows column j of that set.
		int numToAdd = Random.Range(0, cupXArray.Length);
		for(int j=0;j<objCnt;j++)
		{
			GameObject currentCup=Instantiate(glass);
			currentCup.transform.parent=transform;
			Vector3 position = new Vector3(x[j], y[j], 0);
			currentCup.transform.localPosition=position;
			currentCup.transform.localScale=new Vector3(1.5f, 1.5f, 1.0f);
			currentCup.SetActive(true);

			currentCup.transform.GetComponent<Image>().sprite=Resources.Load<Sprite>("Images/"+glassArray[j]);

			currentCup.GetComponent<cupHandler>().setXarray(cupXArray[numToAdd][j]);
			currentCup.GetComponent<cupHandler>().setYarray(cupYArray[numToAdd][j]);
			currentCup.GetComponent<cupHandler>().setPosttion(position);
			currentCup.GetComponent<cupHandler>().setId(j);
			currentCup.GetComponent<cupHandler>().setTime(t[j]);
		}
	}

	void OnEnable()
	{
		Instance = this;
		isOkSelect = false;
		PlayerPrefs.SetInt("findballfailcount", 0);
		PlayerPrefs.Save();
		objRules.SetActive (true);
		newRound();
	}

	void newRound(){
		// Destroy waits until the frame ends, so childCount does not shrink during the loop and
		// every old glass is removed.
		for(int j=0;j<transform.childCount;j++)
		{
			Destroy(transform.GetChild(j).gameObject);
		}
		total = startTotal;
		retryObj.SetActive(false);
		continueObj.SetActive(false);
		for (int rr = 0; rr < arrow.Length; rr++) {
			arrow [rr].SetActive (false);
		}
		cupHandler.isClickonCup = false;
		createObject(3);
	}

	public void clickOkForObjective(){
		isOkSelect=true;
		objRules.SetActive(false);
	}

	public void retryClick(){
		newRound();
	}
}

/*
 * Runs the same cup-shuffle sequence as cupHandler, but waits for CupsBall.isOkSelect. Update
 * lifts and lowers the cup's second child, startgame runs one second later through Invoke, and the
 * cup then cycles through the waypoint arrays until timer exceeds the frame count from setTime.
 * suffleFinsh stops the looping audio and shows the select prompt. ClickCupOfBall scores the pick
 * by sprite name, changes StartGame.totalCurrency, stores it under rmsAmount and tracks a win
 * streak in PlayerPrefs. This class's static flags are shared by all its instances and are
 * separate from cupHandler's.
 */
using UnityEngine;
using UnityEngine.UI;

public class cupHandlerBall : MonoBehaviour {

	public GameObject chances;
	public GameObject status;
	public GameObject continueObj;

	private float startTime;
	float journeyLength;
	public GameObject ball;
	public Animation anim;
	int i, j;
	/// <summary>
	/// Paired waypoint coordinates; the x array's length bounds the index, so the y array must be
	/// at least as long.
	/// </summary>
	float[] cup1Array_x;
	float[] cup1Array_y;
	/// <summary>
	/// positionCup mirrors the local position of child 1 and is copied back to it on each change;
	/// position is used only by the movement helpers.
	/// </summary>
	Vector3 position, positionCup;
	bool isxplus;
	bool isxminus;
	bool isyplus;
	bool isyminus;
	int id;
	/// <summary>
	/// Frame count, not seconds: timer counts Update frames after startgame, and clicks are
	/// accepted only once timer is greater than this value.
	/// </summary>
	int time;
	Vector3 positionA;
	Vector3 positionB;
	Vector3 positionC;
	Vector3 newPosition;
	private bool isGameStart;
	public static bool isContinueVisible;
	public static bool isClickonCup;
	public static bool isSuffelingFinish;
	public int timer;

	public bool iscupClick;

	/// <summary>
	/// One-way latches: upfinsh is set when the lift reaches 120, and downfinsh when the child is
	/// back at 0 and startgame has been queued.
	/// </summary>
	public bool upfinsh;
	public bool downfinsh;
	public static bool isSuffleFinish;
	void Start()
	{
		
		isGameStart = false;
		isContinueVisible = false;
		isClickonCup = false;
		isSuffelingFinish = false;
		chances = GameObject.FindWithTag ("chance");
		status = GameObject.FindWithTag ("status");
		// Resets the result text to the placeholder before any pick.
		status.transform.GetChild (1).GetComponent<Text> ().text = "_";
		continueObj = GameObject.FindWithTag ("continue");
		startTime = Time.time;
		positionCup = transform.GetChild (1).gameObject.transform.localPosition;
	}
	void OnDisable()
	{

	}
	/// <summary>
	/// Points at the most recently enabled instance.
	/// </summary>
	public static cupHandlerBall instance = null;
	void OnEnable() 
	{
		instance = this;
	}
	public float fact = 0.5f;
	bool on = true;
	float speed = 0.1f;
	public int move = 2; //1 means x move and 2 means  y move
	bool isxmove = true;
	bool isymove = true;

	// Update is called once per frame
	void Update () 
	{
		if (CupsBall.isOkSelect) 
		{
			// Lift child 1 one unit per frame to 120, then lower it one unit per frame to 0.
			// Setting downfinsh together with the Invoke keeps the delayed startgame from being
			// queued again.
			if (positionCup.y < 120 && !upfinsh) 
			{
				positionCup.y += 1;
				transform.GetChild (1).gameObject.transform.localPosition = positionCup;
			} 
			else 
			{
				upfinsh = true;
			}
			if (upfinsh && positionCup.y > 0 && !downfinsh) 
			{
				positionCup.y--;
				transform.GetChild (1).gameObject.transform.localPosition = positionCup;
			} 
			if(upfinsh && positionCup.y <= 0 && !downfinsh)
			{
				Invoke ("startgame", 1f);
				downfinsh = true;
			}
			if (isGameStart) 
			{
				
				if (i < cup1Array_x.Length ) 
				{
					
					// Moves the cup 25 units per frame toward the waypoint. The fraction
					// 25/distance is 0.5 at distance 50 and above 1 when the cup is closer than
					// 25; Lerp then clamps it, so the cup lands exactly on the point and i
					// advances on the following frame.
					positionA = new Vector3 (cup1Array_x [i], cup1Array_y [i], 0);
					journeyLength = Vector3.Distance (transform.localPosition,positionA);
					if (transform.localPosition != new Vector3 (cup1Array_x [i], cup1Array_y [i], 0))
					{
						float distCovered = 25;
						float fractionOfJourney = distCovered / journeyLength;
						transform.localPosition = Vector3.Lerp(transform.localPosition, positionA, fractionOfJourney);
					}
					else if(i<cup1Array_x.Length)
					{
						i++;
					}
				} 
				else if (timer< time) 
				{
					i = 0;
				}
				else
				{
					suffleFinsh ();

					UnityEngine.Debug.Log ("cupsball===="+"x"+transform.localPosition.x);
					UnityEngine.Debug.Log ("cupsball===="+"y"+transform.localPosition.y);
				}
				// Keeps counting after the path ends, so timer stays above time once the shuffle
				// is over.
				timer++;

				// After a pick, raise child 1 back to 120 to show what is under the cup.
				if (iscupClick && positionCup.y < 120) 
				{
					positionCup.y += 1;
					transform.GetChild (1).gameObject.transform.localPosition = positionCup;
				}

			}

		}

	}
	/// <summary>
	/// Only the first call after startgame acts, because this static flag is cleared here and set
	/// only by startgame.
	/// </summary>
	public void suffleFinsh()
	{
		if (isSuffelingFinish) 
		{
			if (StartGame.instance.objMinigame.activeSelf) {
				Cups.Instance.audioBg.Stop ();
				Cups.Instance.objSelectGlass.SetActive (true);
			}
			else if (StartGame.instance.objMinigameFindBall.activeSelf) {
				CupsBall.Instance.audioBg.Stop ();
				CupsBall.Instance.objSelectGlass.SetActive (true);
			}
		}
		isSuffelingFinish = false;
	}
	/// <summary>
	/// Invoked by name after the lift; starts the movement and loops the movement sound on the
	/// active minigame's audio source if the clip loaded.
	/// </summary>
	public void startgame()
	{
		isGameStart = true;
		isSuffelingFinish = true;
		if (StartGame.instance.objMinigame.activeSelf) {
			Cups.Instance.audioBg.clip = Resources.Load<AudioClip>("sounds/Movement_loop");
			Cups.Instance.audioBg.loop = true;
			if (Cups.Instance.audioBg.clip != null) {
				Cups.Instance.audioBg.Play ();
			}
		}
		else if (StartGame.instance.objMinigameFindBall.activeSelf) {
			CupsBall.Instance.audioBg.clip = Resources.Load<AudioClip>("sounds/Movement_loop");
			CupsBall.Instance.audioBg.loop = true;
			if (CupsBall.Instance.audioBg.clip != null) {
				CupsBall.Instance.audioBg.Play ();
			}
		}
	}
	/// <summary>
	/// Scores into Cups.Instance.total the same way cupHandler.ClickCup does: glass_0 adds 30,
	/// glass_1 adds 60 and glass_2 adds 90. This version saves no counts, sends no analytics and
	/// does not change the story.
	/// </summary>
	public void ClickCup()
	{
		if (!isClickonCup && timer > time) 
		{
			Cups.Instance.objSelectGlass.SetActive (false);
			positionCup = transform.GetChild (1).gameObject.transform.localPosition;
			iscupClick = true;
			if (transform.GetComponent<Image> ().sprite.name.Equals("glass_0")) {
				Debug.Log ("under===");
				Cups.Instance.audio.clip = Resources.Load<AudioClip>("sounds/Over or less");
				if (Cups.Instance.audio.clip != null) {
					Cups.Instance.audio.Play ();
				}
				Cups.Instance.total += 30;
			} else if (transform.GetComponent<Image> ().sprite.name.Equals("glass_1")) {
				Cups.Instance.audio.clip = Resources.Load<AudioClip>("sounds/Perfect");
				if (Cups.Instance.audio.clip != null) {
					Cups.Instance.audio.Play ();
				}
				Debug.Log ("perfect===");
				Cups.Instance.total += 60;
			} else if (transform.GetComponent<Image> ().sprite.name.Equals("glass_2")) {
				Cups.Instance.audio.clip = Resources.Load<AudioClip>("sounds/Over or less");
				if (Cups.Instance.audio.clip != null) {
					Cups.Instance.audio.Play ();
				}
				Cups.Instance.total += 90;
				Debug.Log ("over===");
			} 
			Cups.Instance.retryObj.SetActive (true);
			for (int rr = 0; rr < Cups.Instance.arrow.Length; rr++) {
				Cups.Instance.arrow [rr].SetActive (false);
			}
			// Below 90 keeps retry and shows arrow 0; exactly 90 or more shows arrow 1 or 2 with
			// continue. From 30, glass_1 gives 90 and shows arrow 1.
			if (Cups.Instance.total < 90) {
				Cups.Instance.arrow [0].SetActive (true);
			}
			if (Cups.Instance.total > 90) {
				Cups.Instance.arrow [2].SetActive (true);
				Cups.Instance.retryObj.SetActive (false);
				Cups.Instance.continueObj.SetActive (true);
			}
			if (Cups.Instance.total == 90) {
				Cups.Instance.arrow [1].SetActive (true);
				Cups.Instance.retryObj.SetActive (false);
				Cups.Instance.continueObj.SetActive (true);
			}
			isClickonCup = true;
		}
	}

	/// <summary>
	/// White_Ball wins 100 currency, unlocks gambler and raises the cupballwinhatrick count,
	/// unlocking shikari_is_on_hattrick once the count reaches 3; ballTranspreant loses 50 and
	/// resets the count to 0. With counts of 0, 1 and 2 before three wins in a row, the third win
	/// stores 3 and unlocks the streak achievement. Any other sprite name changes nothing but still
	/// ends the round through the flags set below.
	/// </summary>
	public void ClickCupOfBall()
	{
		if (!isClickonCup && timer > time) 
		{
			CupsBall.Instance.objSelectGlass.SetActive (false);
			positionCup = transform.GetChild (1).gameObject.transform.localPosition;
			iscupClick = true;
			if (transform.GetComponent<Image> ().sprite.name.Equals("White_Ball")) {
				CupsBall.Instance.audio.clip = Resources.Load<AudioClip>("sounds/Perfect");
				if (CupsBall.Instance.audio.clip != null) {
					CupsBall.Instance.audio.Play ();
				}
				StartGame.totalCurrency += 100;
				PlayerPrefs.SetInt ("rmsAmount",StartGame.totalCurrency);
				status.transform.GetChild (1).GetComponent<Text> ().text = "correct";
				flurryAdapter.Instance.eventFlurry ("correct");
				PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.gambler);
				int count = PlayerPrefs.GetInt ("cupballwinhatrick");
				PlayerPrefs.SetInt ("cupballwinhatrick", count + 1);
				PlayerPrefs.Save ();
				if (PlayerPrefs.GetInt ("cupballwinhatrick")>=3) {
					PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.shikari_is_on_hattrick);
				}
			} else if (transform.GetComponent<Image> ().sprite.name.Equals("ballTranspreant")) {
				CupsBall.Instance.audio.clip = Resources.Load<AudioClip>("sounds/Over or less");
				if (CupsBall.Instance.audio.clip != null) {
					CupsBall.Instance.audio.Play ();
				}
				status.transform.GetChild (1).GetComponent<Text> ().text = "inCorrect";
				StartGame.totalCurrency -= 50;
				PlayerPrefs.SetInt ("rmsAmount",StartGame.totalCurrency);
				flurryAdapter.Instance.eventFlurry ("inCorrect");
				PlayerPrefs.SetInt ("cupballwinhatrick",0);
				PlayerPrefs.Save ();
			} 

			isClickonCup = true;
			isContinueVisible = true;

		}
	}
	public void setTime(int time)
	{
		this.time = time;
	}
	public void setBallActive(bool isball)
	{
	}
	/// <summary>
	/// Keeps the caller's array reference, not a copy.
	/// </summary>
	public void setXarray(float[] arrayX)
	{
		cup1Array_x = arrayX;
	}
	public void setYarray(float[] arrayY)
	{
		cup1Array_y = arrayY;
	}
	public void setPosttion(Vector3 position)
	{
		this.position = position;
	}

	public void setBool(bool b)
	{
		
	}
	public void setId(int id)
	{
		this.id = id;
	}
	/// <summary>
	/// Steps position.x by speed toward cup1Array_x[i] and treats passing the target as arriving,
	/// since the first direction chosen is locked. From x 0.5 toward 0.25, the calls give 0.4, 0.3
	/// and 0.2, then the next call advances i and sets move to 2. i may reach 2, so three entries
	/// are needed.
	/// </summary>
	void xMovement()
	{
		if (i <= 2) 
		{
			if (position.x >= cup1Array_x [i] && !isxplus)
		
			{
				position.x -= speed;
				transform.localPosition = position;
				isxminus = true;
			}
			else if (position.x <= cup1Array_x [i] && !isxminus)
			{
				position.x += speed;
				transform.localPosition = position;
				isxplus = true;
			}
			else
			{
				move = 2;
				i++;
				isxplus = false;
				isxminus = false;

			}
		}
	}
	/// <summary>
	/// The y counterpart of xMovement, using j. Its strict comparisons mean that landing exactly on
	/// the value also ends the leg, and it sets move to 1.
	/// </summary>
	void yMovement()
	{
		if (j <= 2) 
		{
			if (position.y > cup1Array_y [j] && !isyplus) 
			{
				position.y -= speed;
				transform.localPosition = position;
				isyminus = true;
			} 
			else if (position.y < cup1Array_y [j] && !isyminus) 
			{
				position.y += speed;
				transform.localPosition = position;
				isyplus = true;
			} 
			else 
			{
				j++;
				move = 1;
				isyplus = false;
				isyminus = false;
			}
		}
	}
	/// <summary>
	/// After i passes 1, a fixed two-point path replaces the arrays and the indices reset. Each
	/// axis step marks the other axis as allowed to step, so y and x steps on position interleave.
	/// </summary>
	void BothMovement()
	{

		if(i >1) 
		{
			cup1Array_x = new float[]{-6f, -8f};
			cup1Array_y = new float[]{6f, 4f};
			i=0;
			j=0;
			isxmove = true;
			isymove = true;
			isyplus = false;
			isyminus = false;
		}
		if (isymove && j <= 1) 
		{
			if (position.y > cup1Array_y[j] && !isyplus) 
			{
				position.y -= speed;
				transform.localPosition = position;
				isyminus = true;
				isymove = false;
				isxmove = true;
			} 
			else if (position.y < cup1Array_y[j] && !isyminus) 
			{
				position.y += speed;
				transform.localPosition = position;
				isyplus = true;
				isymove = false;
				isxmove = true;
			} 
			else 
			{
				j++;
				move = 1;
				isyplus = false;
				isyminus = false;
				isymove = true;
			}




		}
		if (isxmove && i <= 1) 
		{
			if (position.x >= cup1Array_x[i] && !isxplus)

			{
				position.x -= speed;
				transform.localPosition = position;
				isxminus = true;
				isxmove = false;
				isymove = true;
			}
			else if (position.x <= cup1Array_x[i] && !isxminus)
			{
				position.x += speed;
				transform.localPosition = position;
				isxplus = true;
				isxmove = false;
				isymove = true;
			}
			else
			{
				move = 2;
				i++;
				isxplus = false;
				isxminus = false;
				isxmove = true;

			}
		}

	}
}

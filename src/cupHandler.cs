/*
 * Drives one cup in a cup-shuffle minigame. Once Cups.isOkSelect is set, Update lifts and lowers
 * the cup's second child, and one second later an Invoke of startgame starts moving the cup
 * through the waypoint arrays given by setXarray and setYarray. The movement continues until timer
 * passes the frame count from setTime. suffleFinsh then stops the looping audio and shows the
 * selection prompt, and ClickCup or ClickCupOfBall scores the pick by the cup's sprite and lifts
 * the child again. The static flags are shared by every cupHandler, so the first accepted click
 * blocks clicks on every cup until the flag is cleared again, as Start does.
 */
using UnityEngine;
using UnityEngine.UI;

public class cupHandler : MonoBehaviour {

	public GameObject chances;
	public GameObject status;
	public GameObject continueObj;

	private float startTime;
	float journeyLength;
	public GameObject ball;
	public Animation anim;
	/// <summary>
	/// i indexes the current waypoint in Update and the x target in the movement helpers; j indexes
	/// only the y target in yMovement and BothMovement.
	/// </summary>
	int i, j;
	/// <summary>
	/// Waypoint coordinates are read in pairs by index, and Update bounds i by the x array's
	/// length, so the y array must be at least as long.
	/// </summary>
	float[] cup1Array_x;
	float[] cup1Array_y;
	/// <summary>
	/// position is the working point of the step-by-step movement helpers. positionCup mirrors the
	/// local position of child 1, the part that lifts, and every change to it is copied back to
	/// that child.
	/// </summary>
	Vector3 position, positionCup;
	bool isxplus;
	bool isxminus;
	bool isyplus;
	bool isyminus;
	int id;
	/// <summary>
	/// Shuffle length in frames, not seconds: timer counts Update frames after the game starts, and
	/// picks are accepted only once timer is greater than this value.
	/// </summary>
	int time;
	Vector3 positionA;
	Vector3 positionB;
	Vector3 positionC;
	Vector3 newPosition;
	private bool isGameStart;
	/// <summary>
	/// Static, so one value is shared by every cupHandler.
	/// </summary>
	public static bool isContinueVisible;
	public static bool isClickonCup;
	public static bool isSuffelingFinish;
	public int timer;

	public bool iscupClick;

	/// <summary>
	/// upfinsh latches when the lift reaches 120; downfinsh latches when it is back at 0, so
	/// startgame is queued only once.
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
		continueObj = GameObject.FindWithTag ("continue");
		startTime = Time.time;
		positionCup = transform.GetChild (1).gameObject.transform.localPosition;
	}
	void OnDisable()
	{

	}
	/// <summary>
	/// Set in OnEnable, so it refers to the most recently enabled cup.
	/// </summary>
	public static cupHandler instance = null;
	void OnEnable() 
	{
		instance = this;
	}
	public float fact = 0.5f;
	bool on = true;
	/// <summary>
	/// Per-call step of the movement helpers only; Update's waypoint movement does not use it.
	/// </summary>
	float speed = 0.1f;
	public int move = 2; //1 means x move and 2 means  y move
	bool isxmove = true;
	bool isymove = true;

	// Update is called once per frame
	void Update () 
	{
		if (Cups.isOkSelect) 
		{
			// Raise child 1 by one unit per frame until it reaches 120, then lower it by one per
			// frame to 0. Starting from y 0, this takes 120 frames up and 120 frames down.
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
			// downfinsh is set in the same frame as the Invoke, so the one-second delayed
			// startgame call is queued only once.
			if(upfinsh && positionCup.y <= 0 && !downfinsh)
			{
				Invoke ("startgame", 1f);
				downfinsh = true;
			}
			if (isGameStart) 
			{
				
				if (i < cup1Array_x.Length ) 
				{
					
					// Lerp with the fraction 25/distance moves the cup 25 units toward the
					// waypoint each frame. At distance 100 it moves a quarter of the way; at
					// distance 10 the fraction is 2.5, Lerp clamps it to 1, and the cup lands on
					// the point. The approximate equality check then lets i advance on the next
					// frame. This branch runs only when the positions differ, so journeyLength is
					// not zero here.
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
				}
				// Counted every frame after startgame, including after the path ends, so it keeps
				// growing past time.
				timer++;

				// After a pick, lift child 1 back up to 120 to reveal what is under the cup.
				if (iscupClick && positionCup.y < 120) 
				{
					positionCup.y += 1;
					transform.GetChild (1).gameObject.transform.localPosition = positionCup;
				}

			}

		}

	}
	/// <summary>
	/// Stops the background loop and shows the select prompt of whichever minigame is active. It
	/// then clears the shared flag, so later calls from any cup do nothing until startgame sets it
	/// again.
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
	/// Called through Invoke by name once the lift finishes. It starts the waypoint movement and
	/// loads the movement sound on the active minigame's source, looping it and playing it only if
	/// the clip loaded.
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
	/// Accepts one pick per round: the shared isClickonCup must be clear and this cup's shuffle
	/// must be over. The sprite name chooses the sound, the analytics event and the points added to
	/// Cups.Instance.total: glass_0 adds 30, glass_1 adds 60 and glass_2 adds 90. Any other name
	/// adds nothing.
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
				flurryAdapter.Instance.eventFlurry ("under");
				// A miss (glass_0 or glass_2) raises the saved fail count. A glass_1 pick gives the
				// first-try achievement only while it is 0, then resets it to 0.
				int count = PlayerPrefs.GetInt ("findballfailcount");
				PlayerPrefs.SetInt ("findballfailcount", count + 1);
				PlayerPrefs.Save ();
				Cups.Instance.total += 30;
			} else if (transform.GetComponent<Image> ().sprite.name.Equals("glass_1")) {
				Cups.Instance.audio.clip = Resources.Load<AudioClip>("sounds/Perfect");
				if (Cups.Instance.audio.clip != null) {
					Cups.Instance.audio.Play ();
				}
				int fail = PlayerPrefs.GetInt ("findballfailcount");
				if (fail.Equals (0)) {
					PlayGameServices.instance.UnlockAchievement (PlayGameServices.instance.bada_hai_to_behtar_hai);
				}
				PlayerPrefs.SetInt ("findballfailcount", 0);
				PlayerPrefs.Save ();
				Debug.Log ("perfect===");
				flurryAdapter.Instance.eventFlurry ("perfect");
				Cups.Instance.total += 60;
			} else if (transform.GetComponent<Image> ().sprite.name.Equals("glass_2")) {
				Cups.Instance.audio.clip = Resources.Load<AudioClip>("sounds/Over or less");
				if (Cups.Instance.audio.clip != null) {
					Cups.Instance.audio.Play ();
				}
				int count = PlayerPrefs.GetInt ("findballfailcount");
				PlayerPrefs.SetInt ("findballfailcount", count + 1);
				PlayerPrefs.Save ();
				Cups.Instance.total += 90;
				Debug.Log ("over===");
				flurryAdapter.Instance.eventFlurry ("over");
			} 
			// The arrow and buttons follow the running total. Below 90 shows arrow 0 and keeps
			// retry; exactly 90 shows arrow 1 with continue and storyPefect; above 90 shows arrow
			// 2 with continue and storyOver. From a total of 0, glass_2 gives 90; from 60, glass_1
			// gives 120.
			Cups.Instance.retryObj.SetActive (true);
			for (int rr = 0; rr < Cups.Instance.arrow.Length; rr++) {
				Cups.Instance.arrow [rr].SetActive (false);
			}
			if (Cups.Instance.total < 90) {
				Cups.Instance.arrow [0].SetActive (true);
			}
			if (Cups.Instance.total > 90) {
				Cups.Instance.arrow [2].SetActive (true);
				Cups.Instance.retryObj.SetActive (false);
				Cups.Instance.continueObj.SetActive (true);
				StartGame.story = StartGame.storyOver;
			}
			if (Cups.Instance.total == 90) {
				Cups.Instance.arrow [1].SetActive (true);
				Cups.Instance.retryObj.SetActive (false);
				Cups.Instance.continueObj.SetActive (true);
				StartGame.story = StartGame.storyPefect;
			}
			isClickonCup = true;
		}
	}

	/// <summary>
	/// A cup with any sprite counts as correct and adds 50 currency; a cup with no sprite counts as
	/// incorrect and takes 50 away. The result text goes to the second child of the status object
	/// found in Start, and isContinueVisible is raised.
	/// </summary>
	public void ClickCupOfBall()
	{
		if (!isClickonCup && timer > time) 
		{
			CupsBall.Instance.objSelectGlass.SetActive (false);
			positionCup = transform.GetChild (1).gameObject.transform.localPosition;
			iscupClick = true;
			if (transform.GetComponent<Image> ().sprite != null) {
				CupsBall.Instance.audio.clip = Resources.Load<AudioClip>("sounds/Perfect");
				if (CupsBall.Instance.audio.clip != null) {
					CupsBall.Instance.audio.Play ();
				}
				StartGame.totalCurrency += 50;
				status.transform.GetChild (1).GetComponent<Text> ().text = "correct";
			} else if (transform.GetComponent<Image> ().sprite == null) {
				CupsBall.Instance.audio.clip = Resources.Load<AudioClip>("sounds/Over or less");
				if (CupsBall.Instance.audio.clip != null) {
					CupsBall.Instance.audio.Play ();
				}
				status.transform.GetChild (1).GetComponent<Text> ().text = "inCorrect";
				StartGame.totalCurrency -= 50;
				Debug.Log ("perfect===");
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
	/// Keeps the caller's array reference, not a copy, so later changes to that array change the
	/// path.
	/// </summary>
	public void setXarray(float[] arrayX)
	{
		cup1Array_x = arrayX;
	}
	public void setYarray(float[] arrayY)
	{
		cup1Array_y = arrayY;
	}
	/// <summary>
	/// Starting point for the movement helpers; Update does not read it.
	/// </summary>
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
	/// because isxminus or isxplus locks the first direction chosen. From x 0 toward -0.25, the
	/// calls give -0.1, -0.2 and -0.3, and the next call advances i and sets move to 2. i may reach
	/// 2, so the array needs three entries.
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
	/// Works like xMovement on the y axis with j. It uses strict comparisons, so landing exactly on
	/// the value also ends the leg, and it hands over by setting move to 1.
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
	/// Once i passes 1, a fixed two-point path replaces the arrays and both indices reset. Each
	/// step on one axis allows the other axis to step next, so y and x steps interleave.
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

/*
 * Runs a hold-to-fill mini-game. While the button is held, a meter sprite advances and the girl
 * and Mellerex slide toward their first targets; on release they slide toward their second
 * targets. OnEnable resets all state, starts the background music and builds name-keyed lookups,
 * which changeExpressions uses to show one face per character. Three self-restarting coroutines
 * swap random faces until gameEnd is set. Update ends the round with a loss if Chiku is flagged as
 * looking while the button is held, or with a win when the meter reaches its last sprite, and
 * ShowGameOverScene reports the result to CinemaHallHandler one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Mini-game controller. Holding the button fills the meter and moves the girl and Mellerex toward
/// their first destinations; being caught by Chiku while holding loses, a full meter wins.
/// </summary>
public class TadoGameHandler : MonoBehaviour {

	/// <summary>
	/// Reassigned on every OnEnable, so it points at the most recently enabled handler.
	/// </summary>
	public static TadoGameHandler Instance;

	[Header("Names Of The Character Obj")]
	public GameObject hotGirlObj;
	public GameObject mellerexObj;
	public GameObject chikuObj; 


	[Header("Expressions Of The Hot Girl")]
	public GameObject[] hotGirlExpression;
	/// <summary>
	/// Keyed by lower-cased object name, so two expressions whose names differ only in case make
	/// the Add in OnEnable throw.
	/// </summary>
	private Dictionary<string, GameObject> hotGirlExp;

	[Header("Expressions Of The mellerex")]
	public GameObject[] mellerexExpressions;
	public GameObject[] chikuExpressions;
	private Dictionary<string, GameObject> mellerexExp;
	private Dictionary<string, GameObject> chikuExp;

	[Header("TadoMeter")]
	public UnityEngine.UI.Image tadoMeter;
	public Sprite[] tadoFillLevels;

	[Header("IsDown")]
	public bool isTadoPressed;
	public bool gameEnd;

	[Header("AudioClips")]
	public AudioClip[] clips;
	public AudioSource audio;
	public AudioSource audioBg;

	[Header("Scene Changer")]
	public bool isReceiveCharacterTransitionHotGirl;
	public Transform destTransform1_HotGirl;
	public Transform destTransform2_HotGirl;

	public Transform destTransform1_Mellerex;
	public Transform destTransform2_Mellerex;

	private float journeyLength;
	/// <summary>
	/// Grows by 2 per second of holding and is never lowered on release, so progress carries over
	/// between holds. Example: with 5 fill sprites the cap is 4, reached after 2 seconds of total
	/// hold time.
	/// </summary>
	private float tadoMeterValue;
	private int tadoLevel;
	private float minJourneyDist = 0.5f;

	float lenght;
	bool istadoMeterFilled = false;
	/// <summary>
	/// Set only through LookingAtMellerex and read by the loss check in Update.
	/// </summary>
	bool isChikuLookingAtMellerex = true;

	[Header("Love")]
	public GameObject heartParticles;

	[Header("Transition")]
	public Texture atexture;
	/// <summary>
	/// Latch that lets receiveScenChanger start its fade only once per enable; OnEnable clears it.
	/// </summary>
	bool istrue = false;

	void OnEnable() {

		Instance = this;

		hotGirlObj.SetActive (true);
		isTadoPressed = false;
		gameEnd = false;
		tadoMeterValue = 0f;
		tadoLevel = 0;
		istrue = false;
		isChikuLookingAtMellerex = false;
		istadoMeterFilled = false;
		tadoMeter.sprite = tadoFillLevels [0];

		audioBg.clip = clips [1];
		audioBg.loop = true;
		audioBg.Play ();

		if (StartGame.music == StartGame.musicOff) {
			audioBg.volume = 0;
		} else {
			audioBg.volume = 0.4f;
		}

		#region intiallising Dictionary HotGirlExp
		hotGirlExp = new Dictionary <string, GameObject> ();
		hotGirlExp.Clear();

		//adding key to the dictonary
		for (int i = 0; i < hotGirlExpression.Length; i++) {
			//key pair set
			hotGirlExp.Add( hotGirlExpression[i].name.ToLower() , hotGirlExpression[i] );
		}
		#endregion

		#region intiallising Dictionary MellerexExp
		mellerexExp = new Dictionary <string, GameObject> ();
		mellerexExp.Clear();

		//adding key to the dictonary
		for (int i = 0; i < mellerexExpressions.Length; i++) {
			//key pair set
			mellerexExp.Add( mellerexExpressions[i].name.ToLower() , mellerexExpressions[i] );
		}
		#endregion

		#region intiallising Dictionary chikuExp
		chikuExp = new Dictionary <string, GameObject> ();
		chikuExp.Clear();

		//adding key to the dictonary
		for (int i = 0; i < chikuExpressions.Length; i++) {
			//key pair set
			chikuExp.Add( chikuExpressions[i].name.ToLower() , chikuExpressions[i] );
		}
		#endregion

		// These coroutines call changeExpressions, so they must start after all three dictionaries
		// are filled.
		StartCoroutine ( LoopMellerexExpression() );
		StartCoroutine ( LoopChikuExpression() );
		StartCoroutine (LoopHotGirlExpression ());
	}


	// Update is called once per frame
	void Update () {

		if (!gameEnd) {

			if (isTadoPressed && !istadoMeterFilled) {

				//Filling the tadoMeter
				tadoMeterValue += Time.deltaTime * 2f;
				// Capping at Length - 1 keeps tadoLevel a valid sprite index.
				tadoMeterValue = Mathf.Clamp (tadoMeterValue, 0f, tadoFillLevels.Length - 1);

				// The cast truncates, so a value of 2.7 shows sprite 2.
				tadoLevel = (int)tadoMeterValue;

				tadoMeter.sprite = tadoFillLevels [tadoLevel];

				journeyLength = Vector3.Distance (hotGirlObj.transform.localPosition, destTransform1_HotGirl.localPosition);

				float speed = 1.0f;
				// Lerp clamps t to 1, and the distance times 1/distance is 1. Each frame therefore
				// moves exactly one local unit toward the target, whatever the frame time, and
				// snaps onto it once within one unit. At zero distance t is infinity, which also
				// clamps to 1.
				float fracJourney = speed/journeyLength;
				hotGirlObj.transform.localPosition = Vector3.Lerp ( hotGirlObj.transform.localPosition, destTransform1_HotGirl.localPosition, fracJourney);

				journeyLength = Vector3.Distance (mellerexObj.transform.localPosition, destTransform1_Mellerex.localPosition);

				speed = 1.0f;
				fracJourney = speed/journeyLength;
				mellerexObj.transform.localPosition = Vector3.Lerp ( mellerexObj.transform.localPosition, destTransform1_Mellerex.localPosition, fracJourney);

				//if this happens
				if (tadoLevel.Equals (tadoFillLevels.Length - 1) ) {
					//end the game
					istadoMeterFilled = true;
				}				

				if (!heartParticles.activeSelf) {
					heartParticles.SetActive (true);
				}

			} else {

				// On release both characters head for their second targets with the same
				// one-unit-per-frame step.
				journeyLength = Vector3.Distance ( hotGirlObj.transform.localPosition, destTransform2_HotGirl.localPosition);

				float speed = 1.0f;
				float fracJourney = speed/journeyLength;
				hotGirlObj.transform.localPosition = Vector3.Lerp ( hotGirlObj.transform.localPosition, destTransform2_HotGirl.localPosition, fracJourney);

				journeyLength = Vector3.Distance ( mellerexObj.transform.localPosition, destTransform2_Mellerex.localPosition);

				speed = 1.0f;
				fracJourney = speed/journeyLength;
				mellerexObj.transform.localPosition = Vector3.Lerp ( mellerexObj.transform.localPosition, destTransform2_Mellerex.localPosition, fracJourney);


				if (heartParticles.activeSelf) {
					heartParticles.SetActive (false);
				}

			}

			// This runs after the fill step, so a hold that fills the meter in the same frame
			// Chiku is looking counts as a win. Setting gameEnd stops this block and ends the
			// coroutine chains.
			if (!istadoMeterFilled && isChikuLookingAtMellerex && isTadoPressed) {
				this.heartParticles.SetActive (false);
				StartCoroutine (ShowGameOverScene (false));
				// The last Chiku expression serves as the caught face; the empty strings leave the
				// other two characters unchanged.
				changeExpressions ("", chikuExpressions [chikuExpressions.Length - 1].name, "");
				gameEnd = true;
			} else if (istadoMeterFilled) {
				this.tadoMeter.sprite = tadoFillLevels [tadoFillLevels.Length - 1];
				this.heartParticles.SetActive (false);
				StartCoroutine (ShowGameOverScene (true));
				gameEnd = true;
			}
		}
	}

	/// <summary>
	/// An empty string leaves that character untouched. Otherwise all of its expressions are hidden
	/// and the one with the matching lower-cased name is shown; a name missing from the dictionary
	/// throws KeyNotFoundException. The girl's face changes only while her object is active.
	/// </summary>
	public void changeExpressions( string mellerexEx, string chikuEx, string hotgirlEx) {


		if (mellerexEx.Length > 0) {
			mellerexEx = mellerexEx.ToLower ();

			for (int i = 0; i < mellerexExpressions.Length; i++) {
				mellerexExpressions [i].SetActive (false);
			}

			//activate selected
			mellerexExp [mellerexEx].SetActive (true);

		}

		if (chikuEx.Length > 0) {
			chikuEx = chikuEx.ToLower ();

			for (int i = 0; i < chikuExpressions.Length; i++) {
				chikuExpressions [i].SetActive (false);
			}

			//activate selected
			chikuExp [chikuEx].SetActive (true);

		}

		if (hotgirlEx.Length > 0) {
			hotgirlEx = hotgirlEx.ToLower ();

			if (hotGirlObj.activeSelf) {
				for (int i = 0; i < hotGirlExpression.Length; i++) {
					hotGirlExpression [i].SetActive (false);
				}
			
				//activate selected
				hotGirlExp [hotgirlEx].SetActive (true);
			}

		}
	}

	/// <summary>
	/// Shows a random face from the first four unless the button is held, waits, then starts a
	/// fresh copy of itself. The chain ends when gameEnd is true at a start. Integer Random.Range
	/// excludes its maximum, so Range(2, 3) always waits 2 seconds and Range(0, 4) gives indices 0
	/// to 3, which needs at least four expressions.
	/// </summary>
	IEnumerator LoopMellerexExpression() {

		if (!gameEnd) {

			if (!isTadoPressed) {
				//Random number
				int randomMellerexExpression = UnityEngine.Random.Range (0, 4);
				//set the expression
				changeExpressions (mellerexExpressions [randomMellerexExpression].name.ToLower (), "", "");
			}

			//wait for 2 secs
			yield return new WaitForSeconds (UnityEngine.Random.Range (2, 3));
			StartCoroutine (LoopMellerexExpression ());

		}
	}


	/// <summary>
	/// Follows the same pattern as the Mellerex loop, picking index 0 or 1, so at least two girl
	/// expressions are needed.
	/// </summary>
	IEnumerator LoopHotGirlExpression() {

		if (!gameEnd) {

			if (!isTadoPressed) {

				//Random number
				int randomHotGirlExpression = UnityEngine.Random.Range (0, 2);

				//set the expression
				changeExpressions ("", "", hotGirlExpression [randomHotGirlExpression].name.ToLower ());
			}

			//wait for 2 secs
			yield return new WaitForSeconds (UnityEngine.Random.Range (2, 3));

			StartCoroutine (LoopHotGirlExpression ());
		}
	}

	/// <summary>
	/// Runs every second whether or not the button is held and picks indices 0 to 4, so at least
	/// five Chiku expressions are needed.
	/// </summary>
	IEnumerator LoopChikuExpression() {

		if (!gameEnd) {
			//Random number
			int randomChikuExpression = UnityEngine.Random.Range (0, 5);

			//set the expression
			changeExpressions ("", chikuExpressions [randomChikuExpression].name.ToLower (), "");

			//wait for 1 sec
			yield return new WaitForSeconds (1f);
			StartCoroutine (LoopChikuExpression ());
		}

	}

	/// <summary>
	/// Input is ignored while the girl is hidden or after the round ends, so late presses cannot
	/// change the result.
	/// </summary>
	public void IsTadoPressed (bool pressed) {

		if (!hotGirlObj.activeSelf) {
			return;
		}

		if (!gameEnd) {
			isTadoPressed = pressed;
			Debug.Log ("Tado Pressed : " + pressed);

			if (pressed) {
				// The last Mellerex and girl expressions act as the staring faces.
				changeExpressions (mellerexExpressions [mellerexExpressions.Length - 1].name.ToLower (), "", "");
				changeExpressions ("", "", hotGirlExpression [hotGirlExpression.Length - 1].name.ToLower ());

				audio.PlayOneShot (clips [0]);

			} else {
				// Releasing restores a random face from the first four Mellerex expressions.
				changeExpressions (mellerexExpressions [UnityEngine.Random.Range (0, 4)].name.ToLower (), "", "");
			}
				
		} 

	}

	/// <summary>
	/// This only matters in Update's loss check when the button is held at the same moment.
	/// </summary>
	public void LookingAtMellerex(bool isLooking) {
		this.isChikuLookingAtMellerex = isLooking;
	}

	public void receiveScenChanger(string text) {		

		if(!istrue)
		{
			istrue=true;
			Initiate.Fade( "", Color.white, 0.5f,atexture,text);
		}
	}

	public IEnumerator ShowGameOverScene(bool val) {

		// Waits one second before handing over the result: true means the meter filled, false
		// means the player was caught.
		yield return new WaitForSeconds (1f);

		CinemaHallHandler.Instance.ReturnFromMiniGame (val);

	}


}

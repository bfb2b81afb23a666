/*
 * Sets up a round of three cup objects under this transform and handles the rules, continue and
 * retry buttons around it. OnEnable clears old cups, picks one of four coordinate sets in
 * cupXArray/cupyArray at random, and then calls createObject. createObject hands each cup its
 * coordinate path, start position, id and time through cupHandlerBall. retryClick rebuilds the
 * cups with a layout chosen by retrycount. Update polls the static
 * cupHandlerBall.isContinueVisible flag to reveal the buttons once per round.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupsBall : MonoBehaviour
{
	/// <summary>
	/// Stays false until clickOkForObjective dismisses the rules panel, and is reset to false by
	/// OnEnable.
	/// </summary>
	public static bool isOkSelect=false;
	public AudioSource audio;
	public AudioSource audioBg;
	public AudioClip[] clips;   
	public GameObject objSelectGlass;
	public GameObject objRules;
	public static CupsBall Instance;
		public GameObject chancesObj;
		public GameObject reqAmt;
	public GameObject continueObj;
	public GameObject retryObj;
		/// <summary>
		/// Counts attempts within one enable: OnEnable sets it to 1, and retryClick cycles it
		/// through 2, 3, 4 and 5 before wrapping back to 1.
		/// </summary>
		private static int retrycount=1;
	
	
		private bool ymove = false;
	
		private bool xmove=true;
	
		/// <summary>
		/// Element j names the Resources sprite for cup j; exactly one entry is "White_Ball" and
		/// the others are "ballTranspreant".
		/// </summary>
		private string[] glassContainBallArray= {"White_Ball", "ballTranspreant", "ballTranspreant"};
		public GameObject cup1;
		private Rigidbody2D rbd;
		public cupHandlerBall cup;
	
		private Vector3 position;
		private Vector3 positionScale;

		private static int i = 0;
		private static int j = 0;

		public static float[] cup1_up_x ={137,83,-110};
		public static float[] cup1_up_y={384,371,95};

	/// <summary>
	/// Start position of cup j is (x[j], y[j], z[j]), and t[j] is passed to that cup's setTime; all
	/// four arrays have three entries, so objCnt must not exceed 3.
	/// </summary>
	private static float[] x={332,-15,-348};
	private static float[] y={95,95,95};
	private static float[] z={0,0,0};
	private static int[] t={250,250,250};
	
	public static float[] cupArray_x={-6f,-4};
	public static float[] cupArray_y={2f,4};

	public static float[] cup1Array_x = {137f,400,-15f};
	public static float[] cup1Array_y = {180,60,95};
	public static float[] cup2Array_x = {83,-110,332};
	public static float[] cup2Array_y = {180,80,95};
	public static float[] cup3Array_x = {-222,200,-348};
	public static float[] cup3Array_y = {180,95,95};

	public static float[] cup1_1Array_x={-200,-425,332};
	public static float[] cup1_1Array_y={75,140,95};
	public static float[] cup2_1Array_x={83,-110,-348};
	public static float[] cup2_1Array_y={60,120,95};
	public static float[] cup3_1Array_x={-325,150,-15};
	public static float[] cup3_1Array_y={120,60,95};
	
	public static float[] cup1_2Array_x={140,325,-15};
	public static float[] cup1_2Array_y={75,140,95};
	public static float[] cup2_2Array_x={-200,-110,-348};
	public static float[] cup2_2Array_y={60,120,95};
	public static float[] cup3_2Array_x={325,-150,332};
	public static float[] cup3_2Array_y={120,60,95};
	
	public static float[] cup1_3Array_x={-90,210,332};
	public static float[] cup1_3Array_y={145,100,95};
	public static float[] cup2_3Array_x={-200,-110,-15};
	public static float[] cup2_3Array_y={60,140,95};
	public static float[] cup3_3Array_x={325,-250,-348};
	public static float[] cup3_3Array_y={120,150,95};

	/// <summary>
	/// Per-cup coordinate arrays for the current round; OnEnable replaces this with one of the four
	/// sets below.
	/// </summary>
	public float[] [] cup_x={cup1Array_x,cup2Array_x,cup3Array_x };
	public float[] [] cup_y={cup1Array_y,cup2Array_y,cup3Array_y };

	public static float[] [] cup_x1={cup1Array_x,cup2Array_x,cup3Array_x };
	public static float[] [] cup_y1={cup1Array_y,cup2Array_y,cup3Array_y };
	public static float[] [] cup_x2 ={cup1_1Array_x,cup2_1Array_x,cup3_1Array_x };
	public static float[] [] cup_y2 ={cup1_1Array_y,cup2_1Array_y,cup3_1Array_y };
	public static float[] [] cup_x3 ={cup1_2Array_x,cup2_2Array_x,cup3_2Array_x };
	public static float[] [] cup_y3 ={cup1_2Array_y,cup2_2Array_y,cup3_2Array_y };
	public static float[] [] cup_x4 ={cup1_3Array_x,cup2_3Array_x,cup3_3Array_x };
	public static float[] [] cup_y4 ={cup1_3Array_y,cup2_3Array_y,cup3_3Array_y };
	/// <summary>
	/// The four selectable layouts; OnEnable draws an index from 0 to 3 into these.
	/// </summary>
	public float[] [] [] cupXArray ={cup_x1,cup_x2,cup_x3,cup_x4 };
	public float[] [] [] cupyArray ={cup_y1,cup_y2,cup_y3,cup_y4 };

	private static bool[] ballActive={false,true,false};

		private Sprite sprite;

		private Sprite SP1;

		private Sprite SP2;

		private Sprite SP3;

	
	public static int objCnt=3;
	

	void Start ()
	{
	}
	/// <summary>
	/// The parameter shadows the objCnt field, and the loop variable shadows the static j. Each
	/// clone of cup1 is parented to this transform before localPosition and localScale are set, so
	/// the coordinates are relative to this object.
	/// </summary>
	void createObject(int objCnt){
		
		for(int j=0;j<objCnt;j++)
		{
			GameObject currentCup=Instantiate(cup1);
			currentCup.transform.parent=transform;
			position.x=x[j];
			position.y=y[j];
            position.z = z[j];
			positionScale.x=1.5f;
			positionScale.y=1.5f;
			positionScale.z=1.0f;
			
			currentCup.transform.localPosition=position;
			currentCup.transform.localScale=positionScale;
				currentCup.transform.localEulerAngles = new Vector3(0f,0f,0f);

			
			currentCup.SetActive(true);
			
			// Resources.Load returns null if no sprite exists at Images/<name>; the Image would
			// then be left without a sprite.
			sprite = Resources.Load<Sprite>("Images/"+   glassContainBallArray[j]);
			currentCup.transform.GetComponent<Image>().sprite=sprite;
			
			// Cup j gets row j of the chosen layout, e.g. with set 0 cup 0 receives x {137, 400,
			// -15} and y {180, 60, 95}.
			currentCup.GetComponent<cupHandlerBall>().setXarray(cup_x[j]);
			currentCup.GetComponent<cupHandlerBall>().setYarray (cup_y[j]);
			currentCup.GetComponent<cupHandlerBall>().setPosttion(position);
				currentCup.GetComponent<cupHandlerBall>().setId(j);
				currentCup.GetComponent<cupHandlerBall>().setTime(t[j]);
		}
	}
	
	void OnEnable()
	{
			Instance = this;
		// Destroy is deferred to the end of the frame, so childCount does not shrink during the
		// loop and every old cup is removed.
		for(int j=0;j<transform.childCount;j++)
		{
			Destroy(transform.GetChild(j).gameObject);
		}
		isOkSelect = false;
			retrycount=1;			
		objRules.SetActive (true);
		retryObj.SetActive(false);
		continueObj.SetActive(false);
		PlayerPrefs.SetInt("cupballwinhatrick",0);
		PlayerPrefs.Save();
		// Random.Range with int arguments excludes the upper bound, giving 0 to 3 here.
		int numToAdd = Random.Range(0, cupXArray.Length);
		Debug.Log("numToAdd=="+numToAdd);
		
		cup_x=cupXArray[numToAdd];
		cup_y =cupyArray[numToAdd];
		// Moves the "White_Ball" sprite to match the layout: set 0 puts it on cup 0, set 2 on cup
		// 2, and sets 1 and 3 on cup 1.
		if(numToAdd==0){
			
			glassContainBallArray= new string[]{"White_Ball", "ballTranspreant", "ballTranspreant"};
			
		}
		if(numToAdd==1){
			glassContainBallArray= new string[]{"ballTranspreant", "White_Ball", "ballTranspreant"};
			
		}
		if(numToAdd==2){
			glassContainBallArray= new string[]{"ballTranspreant", "ballTranspreant", "White_Ball"};
			
		}
		if(numToAdd==3){
			glassContainBallArray= new string[]{"ballTranspreant", "White_Ball", "ballTranspreant"};
			
		}
		
			// Child index 1 of each panel is expected to hold the Text component.
			chancesObj.transform.GetChild(1).GetComponent<Text>().text = "" + StartGame.totalCurrency;
		
			reqAmt.transform.GetChild(1).GetComponent<Text>().text = "" + CoffeeShopHandler.conditionlValue;
			
		createObject (objCnt);
		
	}
		
		public void buttoncontinueenable(bool isenble){
			// The argument is not read; the continue button is always shown.
			continueObj.SetActive(true);
		}

		public void clickOkForObjective(){
					isOkSelect=true;			
			objRules.SetActive(false);
		}

		public void loadScene(){
				Application.LoadLevel("chatscene1");
		}
		/// <summary>
		/// Cups are rebuilt without re-running OnEnable, so the rules panel and the currency texts
		/// keep their current state.
		/// </summary>
		public void retryClick(){
				continueObj.SetActive(false);
				retryObj.SetActive(false);
			retrycount++;
				for(int j=0;j<gameObject.transform.childCount;j++)
				{
					Destroy(gameObject.transform.GetChild(j).gameObject);
				}

		// Attempts 2 and 3 reuse the coordinates of set 1 but put "White_Ball" on cup 1 and then
		// cup 2. Attempts 4 and later use set 0 with the ball on cup 1.
		if(retrycount==2){
				glassContainBallArray= new string[]{"ballTranspreant", "White_Ball", "ballTranspreant"};
			
		// These assignments rebind the static fields to new arrays; cup_x1 and the other jagged
		// arrays still hold the old references, so cupXArray is unchanged.
		cup1Array_x = new float[]{-200, -425, 332};
		cup1Array_y=new float[]{75,140,95};
		 cup2Array_x= new float[]{83,-110,-348};
		cup2Array_y=new float[]{60,120,95};
		cup3Array_x= new float[]{-325,150,-15};
		cup3Array_y =new float[]{120,60,95};

			cup_x= new float[][]{cup1Array_x,cup2Array_x,cup3Array_x };
			cup_y =new float[][]{cup1Array_y,cup2Array_y,cup3Array_y };

		}else if(retrycount==3){
				glassContainBallArray= new string[]{"ballTranspreant", "ballTranspreant", "White_Ball"};

			cup1Array_x= new float[]{-200, -425, 332};
			cup1Array_y=new float[]{75,140,95};
			cup2Array_x= new float[]{83,-110,-348};
			cup2Array_y=new float[]{60,120,95};
			cup3Array_x= new float[]{-325,150,-15};
			cup3Array_y =new float[]{120,60,95};
			
			cup_x= new float[][]{cup1Array_x,cup2Array_x,cup3Array_x };
			cup_y =new float[][]{cup1Array_y,cup2Array_y,cup3Array_y };

		}else if(retrycount==4){
			glassContainBallArray= new string[]{"ballTranspreant", "White_Ball", "ballTranspreant"};
			
			cup1Array_x = new float[]{137f,400,-15f};
			cup1Array_y = new float[]{180,60,95};
			 cup2Array_x = new float[]{83,-110,332};
			cup2Array_y = new float[]{180,80,95};
			cup3Array_x = new float[]{-222,200,-348};
			cup3Array_y = new float[]{180,95,95};
			
			cup_x= new float[][]{cup1Array_x,cup2Array_x,cup3Array_x };
			cup_y =new float[][]{cup1Array_y,cup2Array_y,cup3Array_y };
			
		}else{
			glassContainBallArray= new string[]{"ballTranspreant", "White_Ball", "ballTranspreant"};
			
			cup1Array_x = new float[]{137f,400,-15f};
			cup1Array_y = new float[]{180,60,95};
			 cup2Array_x = new float[]{83,-110,332};
			cup2Array_y = new float[]{180,80,95};
			cup3Array_x = new float[]{-222,200,-348};
			cup3Array_y = new float[]{180,95,95};
			
			cup_x= new float[][]{cup1Array_x,cup2Array_x,cup3Array_x };
			cup_y =new float[][]{cup1Array_y,cup2Array_y,cup3Array_y };
			// After the fifth attempt the counter returns to 1, so the next retry takes the
			// retrycount==2 branch again.
			retrycount=1;
		}
				// Clears the cupHandlerBall static flag before new cups are created.
				cupHandlerBall.isClickonCup = false;
				createObject(objCnt);
		}
	
	void Update ()
	{
			// Refreshed every frame so that currency changes made elsewhere appear immediately.
			chancesObj.transform.GetChild(1).GetComponent<Text>().text = "" + StartGame.totalCurrency;

		// In the coffee shop mission, retry is offered only when currency is below the required
		// amount. Elsewhere it is offered unless retrycount is 3.
		if(startMissions.instance.ObjCoffeeshop.activeSelf){
				if(cupHandlerBall.isContinueVisible){
					continueObj.SetActive(true);
					if(StartGame.totalCurrency<CoffeeShopHandler.conditionlValue){
							retryObj.SetActive(true);
					}
					// Clearing the flag makes the buttons appear once per round rather than on
					// every frame.
					cupHandlerBall.isContinueVisible=false;
				}
			}else{
				if(cupHandlerBall.isContinueVisible){
					continueObj.SetActive(true);
				if(retrycount!=3){
						retryObj.SetActive(true);
					}
					cupHandlerBall.isContinueVisible=false;
				}
			}
			
	}
}

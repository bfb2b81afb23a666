using UnityEngine;

public class storyHandler : MonoBehaviour
{
    /// <summary>
    /// Story file names are indexed by position, so keep their order.
    /// </summary>
    public static string[] fileName={"pkp2_1","pkp2_2","pkp2_3","pkp2_4","pkp2_5"};
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

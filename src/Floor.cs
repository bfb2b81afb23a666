using UnityEngine;

public class Floor : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Removes any 3D collider entering the trigger; 2D colliders never call this.
	/// </summary>
	void OnTriggerEnter(Collider other){
		print ("on Trigger========");
		Destroy (other.gameObject);
				}

}

/*
 * Shifts this UI element sideways against the device's left-right tilt each frame, scaled by frame
 * time, and stops pushing once its anchored x passes -16 or 16.
 */
using UnityEngine;

public class accelerometer : MonoBehaviour {

	private RectTransform bg;
	private float speed = 1f;
	// Use this for initialization
	void Start () {
		bg = this.gameObject.GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 tilt = Vector3.zero;
		tilt.x = Input.acceleration.x;
		tilt.y = 0f;
		tilt.y = 0f;
		tilt *= Time.deltaTime;

		if (bg.anchoredPosition.x >= -16.0f) 
		{
			if (Input.acceleration.x > 0.0f) 
			{
				// Tilting right moves it left, so this only runs while anchored x is still at or
				// above -16.
				transform.Translate (tilt * speed * -1f);
			}
		}if (bg.anchoredPosition.x <= 16.0f) 
		{
			if (Input.acceleration.x < 0.0f) 
			{
				transform.Translate (tilt * speed * -1f);
			}
		}
		
	}
}

/*
 * Shifts this UI element sideways with the device's left-right tilt each frame, scaled by frame
 * time, and stops pushing once its anchored x passes -10 or 10.
 */
using UnityEngine;

public class accelerometerSofa : MonoBehaviour {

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

		if (bg.anchoredPosition.x <= 10.0f) 
		{
			if (Input.acceleration.x > 0.0f) 
			{
				// Tilting right moves it right, so this only runs while anchored x is still at or
				// below 10.
				transform.Translate (tilt * speed * 1f);
			}
		}
		if (bg.anchoredPosition.x >= -10.0f) 
		{
			if (Input.acceleration.x < 0.0f) 
			{
				transform.Translate (tilt * speed * 1f);
			}
		}
	}
}

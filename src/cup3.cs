/*
 * Moves the object 0.1 local units per frame toward targets in the static arrays, one axis at a
 * time: a y leg first, then an x leg, then the next y target. The indexes i and j are static, so
 * every cup3 object shares and advances them.
 */
using UnityEngine;

public class cup3 : MonoBehaviour {
	private static int i=0;
	private static int j;

	public GameObject ball;
	Vector3 position;
	public static float[] cup3Array_x;
	public static float[] cup3Array_y;

	float speed=0.1f;
	bool isxplus,isxminus,isyplus,isyminus;
	public int move=2;

	// Use this for initialization
	void Start () {
		position = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {

		switch(move)
		{
		case 1:
			xMovement ();
			break;
		case 2:
			yMovement ();
			break;
		default:
			break;
		}
	
	}

	void xMovement()
	{
		if (position.x > cup3Array_x [i] && !isxplus) {
			position.x -= speed;
			transform.localPosition = position;
			isxminus = true;
		}
		else if (position.x < cup3Array_x [i] && !isxminus) {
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

	void yMovement()
	{
		// Because the test uses >=, a y already equal to its target still steps once: 2.0 goes to
		// 1.9, then isyminus blocks the upward branch and the leg ends.
		if (position.y >= cup3Array_y [j] && !isyplus) {
			position.y -= speed;
			transform.localPosition = position;
			isyminus = true;
		}
		else if (position.y <= cup3Array_y [j] && !isyminus) {
			position.y += speed;
			transform.localPosition = position;
			isyplus = true;
		}
		else {
			j++;
			move=1;
			isyplus = false;
			isyminus = false;
		}
	}
}

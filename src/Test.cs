/*
 * Empty MonoBehaviour with two inspector fields and no behaviour.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public string scene;
	public Color myColor;
	void Start () {
	
	}

	void OnGUI() {
	}
}

/*
 * Creates a GameObject named Fader and configures a new Fader component on it, with start set so
 * drawing begins at once.
 */
using UnityEngine;

public static class Initiate {
	public static GameObject init;
	public static void Fade(string scene, Color col, float damp, Texture texture, string text){
		init = new GameObject ();
		init.name = "Fader";
		init.AddComponent<Fader> ();
		Fader fader = init.GetComponent<Fader> ();
		fader.fadeDamp = damp;
		fader.fadeScene = scene;
		fader.fadeColor = col;
		fader.aTexture = texture;
		fader.str = text;
		fader.start = true;
	}
}

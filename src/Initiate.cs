using UnityEngine;

/// <summary>
/// Each call creates another Fader object, and init keeps only the newest. Alpha starts at 0, so
/// the fade goes toward opaque first.
/// </summary>
public static class Initiate {
	public static GameObject init;
	public static void Fade(string scene, Color col, float damp, Texture textre, string text){
		init = new GameObject ();
		init.name = "Fader";
		init.AddComponent<Fader> ();
		Fader Fade = init.GetComponent<Fader> ();
		Fade.fadeDamp = damp;
		Fade.fadeScene = scene;
		Fade.fadeColor = col;
		Fade.aTexture = textre;
		Fade.str = text;
		Fade.start = true;
	}
}

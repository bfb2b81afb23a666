using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each test starts from an empty engine, empty player prefs in a file of its own, and the game's
/// statics as a new process has them.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
		StandIn.Reset();
		PlayerPrefs.DeleteAll();
		NewProcess();
	}

	public void Dispose()
	{
		StandIn.Reset();
	}

	static System.Collections.Generic.Dictionary<FieldInfo, object> initial;

	/// <summary>Sets every static of the game (and its SDK stand-ins) back to the value it had when first loaded.</summary>
	static void NewProcess()
	{
		if (initial == null)
			initial = typeof(StartGame).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
				.Concat(new[] { typeof(Analytics.MonoSingleton<Analytics.Flurry>) })
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach (var f in initial) f.Key.SetValue(null, f.Value);
		foreach (FieldInfo f in typeof(Heyzap.HeyzapAds).GetFields(BindingFlags.Static | BindingFlags.Public))
			if (f.GetValue(null) is System.Collections.IList records) records.Clear();
	}

	/// <summary>Closes the game and launches it again with the scene of the start: prefs kept, statics new.</summary>
	protected static void Launch()
	{
		StandIn.Reset();
		NewProcess();
		Scene.Build();
	}

	/// <summary>Launches the game after the intro was seen and runs its splashes, so the menu is open.</summary>
	protected static void LaunchToMenu()
	{
		PlayerPrefs.SetInt("rmsIntro", 1);
		Launch();
		StandIn.RunFrames(200);
	}

	/// <summary>Runs frames (game time only) until the condition holds, at most the given count.</summary>
	protected static bool RunFramesUntil(Func<bool> condition, int frames)
	{
		for (int i = 0; i < frames && !condition(); i++) StandIn.RunFrames(1);
		return condition();
	}

	/// <summary>Waits, at most the given seconds, for the decision option of that text and returns its button.</summary>
	protected static options Option(string text, float seconds)
	{
		RunUntil(() => UnityEngine.Object.FindObjectsOfType<options>().Any(o => o.getText() == text), seconds);
		return UnityEngine.Object.FindObjectsOfType<options>().Single(o => o.getText() == text);
	}

	/// <summary>Runs the game in real time until the condition holds, at most the given seconds.</summary>
	protected static bool RunUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += 0.1f) StandIn.RunSeconds(0.1f);
		return condition();
	}

	protected static bool Active(string name)
	{
		return Scene.Named(name).activeInHierarchy;
	}

	protected static string Label(string name, params int[] path)
	{
		Transform t = Scene.Named(name).transform;
		foreach (int i in path) t = t.GetChild(i);
		return t.GetComponent<UnityEngine.UI.Text>().text;
	}
}

// The start: loads the game's one scene and runs it in real time, as the Unity player would, taking
// commands from standard input: click <Script>.<method> [argument], key <KeyCode>, wait <seconds>, show, quit.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "click": Scene.Click(words[1], words.Length > 2 ? words[2] : null); StandIn.RunFrames(1); break;
				case "key": StandIn.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); StandIn.RunFrames(1); break;
				case "wait": StandIn.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "show": Console.WriteLine(Scene.Show()); break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("commands: click <Script>.<method> [argument], key <KeyCode>, wait <seconds>, show, quit"); break;
			}
			if (StandIn.QuitRequested) break;
		}
		Environment.Exit(0);
	}
}

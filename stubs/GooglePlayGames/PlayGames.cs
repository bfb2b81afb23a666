// Stand-in for the Google Play Games plug-in (a sign-in and achievements service, not rebuilt):
// sign-in succeeds for a local player, and reported achievements are kept in a list.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public static bool DebugLogEnabled;
		/// <summary>Achievement ids reported with their progress, in order.</summary>
		public readonly List<(string id, double progress)> Reported = new List<(string, double)>();
		public int AchievementsUIShown;
		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public static void InitializeInstance(PlayGamesClientConfiguration config) { Instance = new PlayGamesPlatform(); }
		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Play Games: signed in");
			callback(true);
		}
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Reported.Add((achievementID, progress));
			Debug.Log("Play Games: achievement " + achievementID + " " + progress);
			callback(authenticated);
		}
		public void ShowAchievementsUI() { AchievementsUIShown++; Debug.Log("Play Games: achievements shown"); }
	}
}

// Stand-in for the Heyzap ads SDK (an ad service, not rebuilt): what the game asks of it is recorded and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static readonly List<string> Calls = new List<string>();
		public static void Start(string publisherId, int options) { Record("start " + publisherId); }
		internal static void Record(string call) { Calls.Add(call); Debug.Log("Heyzap: " + call); }
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_TOP = "top";
		public const string POSITION_BOTTOM = "bottom";
		public string Position = POSITION_BOTTOM;
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions(HZBannerShowOptions options) { HeyzapAds.Record("banner show " + options.Position); }
		public static void Hide() { HeyzapAds.Record("banner hide"); }
	}

	public static class HZInterstitialAd
	{
		public static void Show() { HeyzapAds.Record("interstitial show"); }
	}
}

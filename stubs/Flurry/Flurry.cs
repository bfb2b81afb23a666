// Stand-in for the Flurry analytics SDK (an analytics service, not rebuilt): sessions and events are
// kept in lists and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
	public class Flurry : MonoSingleton<Flurry>
	{
		public readonly List<string> Events = new List<string>();
		public string ApiKey;
		public void StartSession(string iOSApiKey, string androidApiKey) { ApiKey = androidApiKey; Debug.Log("Flurry: session started"); }
		public EventRecordStatus LogEvent(string eventName)
		{
			Events.Add(eventName);
			Debug.Log("Flurry: " + eventName);
			return EventRecordStatus.Recorded;
		}
	}

	public static class FlurryAndroid
	{
		public static bool LogEnabled;
		public static void SetLogEnabled(bool enabled) { LogEnabled = enabled; }
	}
}

using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts from an empty engine, fresh player prefs in a file of its own, and the game's
/// statics as a new launch has them.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
		StandIn.Reset();
		introhandler.isSkip = false;
		startMissions.isPauseEnable = false;
	}

	public void Dispose()
	{
		StandIn.Reset();
	}
}

/*
 * Plays mission three's parts in order: a home story with the paper toss, the traffic signal, the
 * cinema with the tado game, and the car kiss followed by the rate-us scene. Each fact checks
 * active scene objects, PlayerPrefs progress flags, StartGame.totalCurrency and reported
 * achievements. OpenMissionThree unlocks the mission before LaunchToMenu. Later parts are reached
 * by first writing the flag the previous part would store, such as m3home or m3movie, and then
 * calling NextPart. The facts share state through static singletons (Mission3Handler,
 * PaperTossMiniGameHandler, TadoGameHandler, CarKissHandler) and PlayerPrefs.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MissionThreeTests : GameTest
{
	static void OpenMissionThree()
	{
		// The flag is written before LaunchToMenu so the menu offers mission three when it is
		// built.
		PlayerPrefs.SetInt("thirdMissionUnlocked", 1);
		LaunchToMenu();
		Scene.Click("StartGame.selectMission3");
		Assert.True(Active("ObjMissionThree"));
	}

	/// <summary>The next part of the mission, as the fade of a scene changer asks for it.</summary>
	static void NextPart(string part)
	{
		// Each click advances one part. Which part opens depends on the progress flags written
		// before the call, so the expected name must match them.
		Scene.Click("startMissions.HandleMissionThreeSubMission");
		Assert.True(Active(part));
	}

	static string[] Achievements()
	{
		return PlayGamesPlatform.Instance.Reported.Select(r => r.id).ToArray();
	}

	static void OpenPaperToss()
	{
		Assert.True(RunUntil(() => Active("ObjPaperToss"), 15));
		// The tutor is dismissed only after the handler's isMissionThreeComplete flag turns true.
		Assert.True(RunUntil(() => Mission3Handler.Instance.isMissionThreeComplete, 10));
		Scene.Click("PaperTossMiniGameHandler.OnTutorClicked");
	}

	/// <summary>Waits until the girl shows with (or without) the brother, taps her door and lands the paper.</summary>
	static void Toss(bool broWatching)
	{
		PaperTossMiniGameHandler game = PaperTossMiniGameHandler.Instance;
		// The outcome depends on the brother flag: the facts below win with broWatching false and
		// lose with it true.
		RunFramesUntil(() => game.isGirlWatching && game.isBroWatching == broWatching, 3000);
		// Takes the first open door that belongs to the girl. Indexing with [0] throws if no such
		// door is open.
		DoorWindowHandler girl = game.GetSpecificDoors(DoorStates.OPEN, DoorObj.GIRL)[0];
		game.ClickedOnDoor(girl.doorNum);
		Scene.Click("PaperObjectHandler.OnAnimationComplete");
	}

	[Fact]
	public void HomeStoryOpensThePaperTossWhoseWinResumesTheStoryAndLeadsToTraffic()
	{
		OpenMissionThree();
		Assert.True(RunUntil(() => Label("thakurBubbles[]", 0, 0, 0, 0) == "Where were you all day?", 5));
		Assert.True(Scene.Named("thakurExpressions[]").transform.Find("Angry").gameObject.activeSelf);
		OpenPaperToss();
		Toss(false);
		Assert.True(Active("winObj"));
		// Winning shows winObj at once, but m3home reads 1 only after these 130 frames have run.
		StandIn.RunFrames(130);
		Assert.Equal(1, PlayerPrefs.GetInt("m3home"));
		Assert.True(RunUntil(() => Label("chaukaBubbles[]", 0, 0, 0, 0) == "Why are you smiling?", 20));
		Assert.False(Active("ObjPaperToss"));
		Assert.True(RunUntil(() => Active("ObjTrafficSignal"), 20));
		Assert.False(Active("ObjMissionThree"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void BeingSeenByTheBrotherLosesAndTheRetryIsEasier()
	{
		OpenMissionThree();
		OpenPaperToss();
		Toss(true);
		Assert.True(Active("loseObj"));
		PaperTossMiniGameHandler game = PaperTossMiniGameHandler.Instance;
		// A door click after a loss plays the paper's ResetPosition animation rather than starting
		// a new toss.
		game.ClickedOnDoor(game.GetSpecificDoors(DoorStates.OPEN, DoorObj.GIRL)[0].doorNum);
		Assert.Equal("ResetPosition", game.paperObj.GetComponent<Animation>().playing);
		StandIn.RunFrames(130);
		Assert.True(Active("ObjGameOver"));
		// After the loss, paperTossDifficulty reads 20, and m3home stays unset at 0.
		Assert.Equal(20, Mission3Handler.Instance.paperTossDifficulty);
		Assert.Equal(0, PlayerPrefs.GetInt("m3home"));

		Scene.Click("startMissions.gameOverClickRetry");
		Assert.False(Active("ObjGameOver"));
		Assert.True(Active("ObjPaperToss"));
		Assert.False(Active("loseObj"));
		// With the retried toss active, this call with "home" closes the paper toss.
		Mission3Handler.Instance.receiveBgSelector("home", "", false);
		Assert.False(Active("ObjPaperToss"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TrafficCreditsThePrizeChargesFinesOpensTheBankAndGoesOnToTheCinema()
	{
		OpenMissionThree();
		PlayerPrefs.SetInt("m3home", 1);
		NextPart("ObjTrafficSignal");
		Scene.Click("TrafficSignalHandler.pauseGame");
		Scene.Click("TrafficSignalHandler.ClickSettingIcon");
		// Balance trace: 3400 after the prize, then 2900 when 500 is charged and the first
		// achievement is reported, then 2800 when another 100 is taken and the second one is
		// reported. The final 2800 is also stored as rmsAmount.
		Assert.Equal(3400, StartGame.totalCurrency);
		Assert.True(RunUntil(() => StartGame.totalCurrency == 2900, 10));
		Assert.Contains(PlayGameServices.instance.traffic_police_love_sumdi, Achievements());
		Assert.True(RunUntil(() => StartGame.totalCurrency == 2800, 10));
		Assert.Contains(PlayGameServices.instance.take_blessings, Achievements());
		Assert.Equal(2800, PlayerPrefs.GetInt("rmsAmount"));

		Assert.True(RunUntil(() => Active("objInappPurchase"), 5));
		Scene.Click("startMissions.backClickedInapp");
		Assert.False(Active("objInappPurchase"));
		// Backing out of the coin store lets the traffic story go on to its next line and then to
		// the cinema.
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 0, 0, 1, 0) == "You made it!", 5));
		Assert.True(RunUntil(() => Active("ObjCinemaHall"), 20));
		Assert.False(Active("ObjTrafficSignal"));
		Assert.Empty(StandIn.Errors);
	}

	static void OpenTado()
	{
		OpenMissionThree();
		PlayerPrefs.SetInt("m3home", 1);
		NextPart("ObjTrafficSignal");
		NextPart("ObjCinemaHall");
		Assert.True(RunUntil(() => Active("ObjTadoGame"), 15));
	}

	static bool ChikuLooks()
	{
		// True when any ChikuLookAtMellerex component reports that it is looking.
		return Object.FindObjectsOfType<ChikuLookAtMellerex>().Any(c => c.isLookingAtMellerex);
	}

	[Fact]
	public void CinemaTadoMeterFilledUnseenWinsAndTheStoryGoesOnToTheCarKiss()
	{
		OpenTado();
		Assert.Contains(PlayGameServices.instance.i_love_popcorn, Achievements());
		Assert.False(Active("lightsObj"));
		TadoGameHandler tado = TadoGameHandler.Instance;
		bool pressed = false;
		// Holds the tado only while Chiku looks away. Whenever pressed equals ChikuLooks(), the
		// press state flips: not pressed and not looking gives a press, and pressed while looking
		// gives a release. The loop stops at gameEnd or after 3000 frames.
		for (int i = 0; i < 3000 && !tado.gameEnd; i++)
		{
			if (pressed == ChikuLooks()) tado.IsTadoPressed(pressed = !pressed);
			StandIn.RunFrames(1);
		}
		// The meter showing its last fill sprite means it filled up.
		Assert.Equal(tado.tadoFillLevels.Last(), tado.tadoMeter.sprite);
		// The m3movie flag and the next story line come after these 40 frames.
		StandIn.RunFrames(40);
		Assert.Equal(1, PlayerPrefs.GetInt("m3movie"));
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 0, 0, 1, 0) == "What a lovely film.", 10));
		Assert.False(Active("ObjTadoGame"));
		Assert.Contains(PlayGameServices.instance.fill_tado_meter, Achievements());
		Assert.True(RunUntil(() => Active("ObjCarKiss"), 20));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void HoldingWhileChikuLooksLosesAndTheStoryTakesTheFailedBranch()
	{
		OpenTado();
		TadoGameHandler tado = TadoGameHandler.Instance;
		// Presses on the first frame Chiku looks, which ends the game one frame later. The failure
		// is stored as tadofirstattempt 1 with m3movie left at 0.
		RunFramesUntil(ChikuLooks, 3000);
		tado.IsTadoPressed(true);
		StandIn.RunFrames(1);
		Assert.True(tado.gameEnd);
		StandIn.RunFrames(40);
		Assert.Equal(1, PlayerPrefs.GetInt("tadofirstattempt"));
		Assert.Equal(0, PlayerPrefs.GetInt("m3movie"));
		Assert.True(RunUntil(() => Active("ObjGameOver"), 10));
		Assert.Equal("Were you staring at her?", Label("chikuBubbles[]", 0, 0, 1, 0));
	}

	[Fact]
	public void CarKissWinsThenRateUsRecordsTheStorePageAndReturnsToTheMissions()
	{
		OpenMissionThree();
		PlayerPrefs.SetInt("m3home", 1);
		NextPart("ObjTrafficSignal");
		NextPart("ObjCinemaHall");
		PlayerPrefs.SetInt("m3movie", 1);
		NextPart("ObjCarKiss");
		CarKissHandler carKiss = CarKissHandler.Instance;
		// Clearing spot1 and setting the Smile expression make mellerex visible before the kiss
		// choice is taken.
		carKiss.recieveclearSpot("spot1");
		carKiss.changeExpressions("Smile");
		Assert.True(carKiss.mellerex && carKiss.mellerex.activeSelf);
		Option("Kiss her", 10).selectOptionCarKiss();
		Assert.True(RunUntil(() => Active("mellerexChikuKissObject"), 5));
		Assert.True(RunUntil(() => Active("ObjGamewin"), 5));

		// The first win click opens rate-us. Its dialogue opens exactly one URL and brings the win
		// screen back. The second click returns to the mission list with chatScene inactive.
		Scene.Click("startMissions.gameWinClick");
		Assert.True(Active("ObjRateUs"));
		Assert.True(RunUntil(() => Label("hotgirlBubbles[]", 0, 0, 0, 0) == "See you next time!", 10));
		Assert.True(RunUntil(() => StandIn.OpenedUrls.Count == 1, 5));
		Assert.True(RunUntil(() => Active("ObjGamewin"), 5));
		Scene.Click("startMissions.gameWinClick");
		Assert.False(Active("ObjRateUs"));
		Assert.False(Active("chatScene"));
		Assert.True(Active("objMellerexMission"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void WithMusicOffMissionThreeIsSilentButItsVoicesPlay()
	{
		PlayerPrefs.SetInt("thirdMissionUnlocked", 1);
		LaunchToMenu();
		Scene.Click("StartGame.ClickSettingIcon");
		// Music is switched off in settings before mission three is selected. The background
		// source then plays at volume 0 while the voice source stays at 1.
		Scene.Click("StartGame.ClickMusic");
		Scene.Click("StartGame.selectMission3");
		Assert.Equal(0, Scene.Named("audioBg").GetComponent<AudioSource>().volume);
		Assert.Equal(1, Scene.Named("audio").GetComponent<AudioSource>().volume);
	}
}

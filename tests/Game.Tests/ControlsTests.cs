using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analytics;
using GooglePlayGames;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlsTests : GameTest
{
	static void OpenRestaurant()
	{
		LaunchToMenu();
		StartGame.story = StartGame.storyPefect;
		Scene.Click("StartGame.clickMingameContinue");
		// Label's numbers are child indices walked down from the named object to a Text, so
		// 0,0,0,0 is the first child at each of four levels.
		Assert.True(RunUntil(() => Label("mellerexBubbles[]", 0, 0, 0, 0) == "This table is perfect.", 5));
	}

	[Fact]
	public void PauseHoldsTheStoryUntilResumedAndEscapeOpensThePauseMenu()
	{
		OpenRestaurant();
		Scene.Click("ChatHandler.pauseGame");
		Assert.True(Active("ObjPuaseMenu"));
		// Two and a half seconds pass while paused; the second bubble staying inactive shows the
		// story did not advance.
		StandIn.RunSeconds(2.5f);
		Assert.False(Scene.Named("chikuBubbles[]").transform.GetChild(1).gameObject.activeSelf);
		Scene.Click("startMissions.Clickpause");
		Assert.False(Active("ObjPuaseMenu"));
		// After resuming, the held line must appear within three seconds.
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 1, 0, 0, 0) == "I will have whatever you choose.", 3));

		// The key press is only seen once a frame runs, so one frame is run before the pause menu
		// is checked.
		StandIn.PressKey(KeyCode.Escape);
		StandIn.RunFrames(1);
		Assert.True(Active("ObjPuaseMenu"));
		Assert.True(startMissions.isPauseEnable);
	}

	[Fact]
	public void MusicToggleInAMissionStopsAndRestartsTheBackground()
	{
		OpenRestaurant();
		AudioSource music = ChatHandler.Instance.audioBg;
		Assert.True(music.isPlaying);
		Scene.Click("startMissions.ClickMusic");
		Assert.False(music.isPlaying);
		Assert.Equal(StartGame.musicOff, StartGame.music);
		Scene.Click("startMissions.ClickMusic");
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void RestartPlaysTheStoryFromItsStartWithNoStepOfTheOldRun()
	{
		// The unlock flag is written before launch so the menu sees mission three as open; m3home
		// is set after choosing the mission and before the sub-mission is started.
		PlayerPrefs.SetInt("thirdMissionUnlocked", 1);
		LaunchToMenu();
		Scene.Click("StartGame.selectMission3");
		PlayerPrefs.SetInt("m3home", 1);
		Scene.Click("startMissions.HandleMissionThreeSubMission");
		// The purchase screen must show within fifteen seconds; it is then closed and half a
		// second passes before the restart.
		Assert.True(RunUntil(() => Active("objInappPurchase"), 15));
		Scene.Click("startMissions.backClickedInapp");
		StandIn.RunSeconds(0.5f);
		Scene.Click("startMissions.clickRestart");
		// RunUntil is expected to fail here: the old run's "You made it!" must not appear within
		// five seconds, while the restarted story's opening line is in the same place, and
		// StandIn.Errors must stay empty.
		Assert.False(RunUntil(() => Label("chikuBubbles[]", 0, 0, 1, 0) == "You made it!", 5));
		Assert.Equal("Green light, let us go.", Label("mellerexBubbles[]", 0, 0, 1, 0));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void HomeAndTheEndScreensGoWhereStartMissionsSendsThem()
	{
		OpenRestaurant();
		StandIn.PressKey(KeyCode.Escape);
		StandIn.RunFrames(1);
		Assert.True(Active("ObjPuaseMenu"));
		// Home is pressed from the pause menu opened by Escape; the menu must show and the chat,
		// restaurant and pause objects be hidden.
		Scene.Click("startMissions.clickHome");
		Assert.True(Active("scene1"));
		Assert.False(Active("chatScene"));
		Assert.False(Active("Objrestaurent"));
		Assert.False(Active("ObjPuaseMenu"));
		// Scene.Show gives the scene as text; the old story line must be gone and the expressions
		// entry empty, followed straight by a newline.
		Assert.DoesNotContain("This table is perfect.", Scene.Show());
		Assert.Contains("expressions: " + System.Environment.NewLine, Scene.Show());

		OpenRestaurant();
		// The end screens are switched on by hand rather than by playing to the end, then each
		// handler is checked for where it sends the player.
		Scene.Named("ObjGameOver").SetActive(true);
		Scene.Click("startMissions.gameOverClickhome");
		Assert.True(Active("objplayerSelected"));
		Assert.False(Active("chatScene"));
		Assert.False(Active("ObjGameOver"));

		OpenRestaurant();
		// Retry must reopen the restaurant and start the story again, so the first line is awaited
		// a second time.
		Scene.Click("startMissions.gameOverClickRetry");
		Assert.True(Active("Objrestaurent"));
		Assert.True(RunUntil(() => Label("mellerexBubbles[]", 0, 0, 0, 0) == "This table is perfect.", 5));
		Scene.Named("ObjGamewin").SetActive(true);
		Scene.Click("startMissions.gameWinClick");
		Assert.True(Active("objMellerexMission"));
		Assert.False(Active("Objrestaurent"));
		Assert.False(Active("ObjGamewin"));
	}

	[Fact]
	public void TheFadeCoversTheScreenInItsColourThenTheStoryMovesOnThenItFadesOutAndEnds()
	{
		OpenRestaurant();
		// This option leads to a fade; the loop then steps one frame at a time, at most 600
		// frames, while a Fader object exists.
		Option("Pasta for two", 5).selectOption();
		Assert.True(RunUntil(() => GameObject.Find("Fader"), 5));
		float alphaAtStep = -1, alpha = 0, peak = 0;
		for (int i = 0; i < 600 && GameObject.Find("Fader"); i++)
		{
			StandIn.RunSeconds(StandIn.FrameTime);
			// The Texture2D draw in GUI.drawn is taken as the fade; its alpha is kept both as the
			// latest value and as the peak.
			var fade = GUI.drawn.Where(d => d.what is Texture2D).ToList();
			if (fade.Count == 0) continue;
			alpha = fade[0].color.a;
			peak = Mathf.Max(peak, alpha);
			// The texture's pixel gives the fade colour, black here, and the caption must be drawn
			// on every frame the fade is.
			Assert.Equal(Color.black, ((Texture2D)fade[0].what).GetPixel(0, 0));
			Assert.Contains(GUI.drawn, d => "Later that night".Equals(d.what));
			// Recorded once, on the first frame nextShape is no longer a RectSceneChanger, as the
			// moment the story moved on.
			if (alphaAtStep < 0 && !(ChatHandler.Instance.nextShape is RectSceneChanger)) alphaAtStep = Object.FindObjectOfType<Fader>().alpha;
		}
		// So the screen was fully covered when the story stepped, the peak reached 1, the last
		// drawn alpha fell below 0.1, and the Fader was gone before 600 frames ran out.
		Assert.True(alphaAtStep >= 1);
		Assert.True(peak >= 1);
		Assert.True(alpha < 0.1f);
		Assert.False(GameObject.Find("Fader"));
	}

	[Fact]
	public void AchievementsAdsAndAnalyticsReachTheirServices()
	{
		Launch();
		StandIn.RunFrames(1);
		// The first ShowAchievements click signs in without counting as showing the UI; only the
		// second shows it.
		Assert.False(PlayGamesPlatform.Instance.authenticated);
		Scene.Click("PlayGameServices.ShowAchievements");
		Assert.True(PlayGamesPlatform.Instance.authenticated);
		Assert.Equal(0, PlayGamesPlatform.Instance.AchievementsUIShown);
		Scene.Click("PlayGameServices.ShowAchievements");
		Assert.Equal(1, PlayGamesPlatform.Instance.AchievementsUIShown);
		// The id given with the click must be the only report, at progress 100.
		Scene.Click("PlayGameServices.UnlockAchievement", "ACHIEVEMENT_ID_07");
		Assert.Equal(("ACHIEVEMENT_ID_07", 100.0), PlayGamesPlatform.Instance.Reported.Single());

		Scene.Click("HeyzapController.ShowBanerAds");
		Scene.Click("HeyzapController.hideBanerAds");
		Scene.Click("HeyzapController.ShowIntertialAds");
		// NewProcess clears HeyzapAds' list fields at launch, so the first entry is the start call
		// the running game made afterwards.
		Assert.Equal(new[] { "start YOUR_HEYZAP_PUBLISHER_ID", "banner show top", "banner hide", "interstitial show" }, HeyzapAds.Calls);

		Scene.Click("flurryAdapter.eventFlurry", "intro skipped");
		Assert.Equal(new[] { "application launch", "intro skipped" }, Flurry.Instance.Events);
	}

	[Fact]
	public void SmallComponentsShowTheBalanceMusicIconAndBackgroundAndFollowTheTilt()
	{
		LaunchToMenu();
		// After the two CostCal calls and one frame the label must read -500.
		Assert.Equal("2000", Scene.Named("currencyText").GetComponent<Text>().text);
		PKPCheat cheat = Object.FindObjectOfType<PKPCheat>();
		cheat.CostCal(-2500);
		cheat.CostCal(100);
		StandIn.RunFrames(1);
		Assert.Equal("-500", Scene.Named("currencyText").GetComponent<Text>().text);

		Image bg = Scene.Named("menuBg").GetComponent<Image>();
		Assert.Equal("landscape", bg.sprite.name);
		// A portrait screen must swap the background to the portrait sprite on the next frame.
		StandIn.SetScreen(720, 1280);
		StandIn.RunFrames(1);
		Assert.Equal("portrait", bg.sprite.name);

		// A tilt held for 1500 frames must settle the back layer near -16 and the front near 10,
		// on opposite sides; the screen is then set back to landscape for the rest of the test.
		StandIn.SetAcceleration(new Vector3(1, 0, 0));
		StandIn.RunFrames(1500);
		float back = Scene.Named("menuBack").GetComponent<RectTransform>().anchoredPosition.x;
		float front = Scene.Named("menuFront").GetComponent<RectTransform>().anchoredPosition.x;
		Assert.InRange(back, -16.1f, -16f);
		Assert.InRange(front, 10f, 10.1f);
		StandIn.SetScreen(1280, 720);

		OpenRestaurant();
		// Music is off before settings open so the icon shows offSprite; turning it on and
		// clicking the toggle switches it to onSprite.
		StartGame.music = StartGame.musicOff;
		Scene.Click("ChatHandler.ClickSettingIcon");
		Image icon = Scene.Named("musicIcon").GetComponent<Image>();
		Assert.Equal("offSprite", icon.sprite.name);
		StartGame.music = StartGame.musicOn;
		Scene.Click("ToggleSprite.MusicToggleIcon");
		Assert.Equal("onSprite", icon.sprite.name);
	}

	[Fact]
	public void GreyCopyDontDestroyAndFloor()
	{
		Launch();
		Image2Grayscale grey = Object.FindObjectOfType<Image2Grayscale>();
		// Three pixels are set to pure red, green and blue; after a frame the red one must be an
		// equal, non-zero grey, green about 0.715 and blue about 0.072, and the deleted bg_bar.png
		// must be written again with the expected first four bytes.
		grey.graph.SetPixel(1, 2, new Color(1, 0, 0, 1));
		grey.graph.SetPixel(2, 2, new Color(0, 1, 0, 1));
		grey.graph.SetPixel(3, 2, new Color(0, 0, 1, 1));
		string file = Path.Combine(Application.dataPath, "bg_bar.png");
		File.Delete(file);
		StandIn.RunFrames(1);
		Color32 pixel = grey.graph.GetPixels32()[1 + 2 * grey.graph.width];
		Assert.True(pixel.r == pixel.g && pixel.g == pixel.b && pixel.r > 0);
		Assert.InRange(grey.graph.GetPixel(2, 2).r, 0.71f, 0.72f);
		Assert.InRange(grey.graph.GetPixel(3, 2).r, 0.07f, 0.075f);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file).Take(4));

		// After another level loads, an object with DontDestroy must still be found.
		Application.LoadLevel("sceneRoom");
		StandIn.RunFrames(1);
		Assert.True(Object.FindObjectOfType<DontDestroy>());

		// A collider sent into the Floor's trigger must be destroyed within a frame; Assert.False
		// relies on the destroyed object converting to false.
		var paper = new GameObject("paper");
		var hit = paper.AddComponent<Collider>();
		StandIn.SendMessage(Object.FindObjectOfType<Floor>().gameObject, "OnTriggerEnter", hit);
		StandIn.RunFrames(1);
		Assert.False(paper);
		Assert.Empty(StandIn.Errors);
	}
}

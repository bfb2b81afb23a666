using System;
using System.Linq;
using Analytics;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstLaunchPlaysTheIntroAfterTheSplashesAndALaterLaunchOpensTheMenu()
	{
		// With no rmsIntro pref, the first launch shows one splash, another after 100 frames, and
		// the intro after 100 more; sign-in and the launch event must have happened by then.
		Launch();
		StandIn.RunFrames(1);
		Assert.True(Active("objraltaraSplash"));
		StandIn.RunFrames(100);
		Assert.True(Active("objHeadphoneSplash"));
		StandIn.RunFrames(100);
		Assert.True(Active("introScene1"));
		Assert.True(PlayGamesPlatform.Instance.authenticated);
		Assert.Contains("application launch", Flurry.Instance.Events);

		// The intro must lead to the menu within ten seconds; the second Launch keeps this run's
		// prefs, and after the same 200 frames the menu must open without the intro.
		Assert.True(RunUntil(() => Active("scene1"), 10));
		Assert.False(Active("introScene1"));

		Launch();
		StandIn.RunFrames(200);
		Assert.True(Active("scene1"));
		Assert.False(Active("introScene1"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void IntroShowsEachSpeakerWithExpressionsAndSkipGoesToTheStartScreen()
	{
		Launch();
		StandIn.RunFrames(200);
		// The expression is a child looked up by name, and Angry must still be active after
		// changeExpressions is called with Smile and nulls.
		Assert.True(RunUntil(() => Scene.Named("introThakurBubbles[]").transform.GetChild(0).gameObject.activeSelf, 5));
		Assert.Equal("Quiet? Not for long, boy.", Label("introThakurBubbles[]", 0, 0, 0, 0));
		Assert.True(Scene.Named("introThakurExpressions[]").transform.Find("Angry").gameObject.activeSelf);
		Assert.False(Scene.Named("introMellerexBubbles[]").transform.GetChild(0).gameObject.activeSelf);
		UnityEngine.Object.FindObjectOfType<introhandler>().changeExpressions("Smile", null, null);
		Assert.True(Scene.Named("introThakurExpressions[]").transform.Find("Angry").gameObject.activeSelf);

		Scene.Click("introhandler.clickSkip");
		Assert.True(Active("scene1"));
		Assert.False(Active("introScene1"));
		Assert.DoesNotContain("Quiet? Not for long, boy.", Scene.Show());
		// Skipping must leave the expressions entry empty, followed straight by a newline, and
		// store rmsIntro as 1.
		Assert.Contains("expressions: " + Environment.NewLine, Scene.Show());
		Assert.Equal(1, PlayerPrefs.GetInt("rmsIntro"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void MenuButtonsOpenAndCloseTheirScreens()
	{
		LaunchToMenu();
		Scene.Click("StartGame.clickStart");
		Assert.True(Active("objplayerSelected"));
		Scene.Click("StartGame.selectCharacterMellerex");
		Assert.True(Active("objMellerexMission"));
		Scene.Click("StartGame.selectBack");
		Assert.True(Active("objplayerSelected"));
		Scene.Click("StartGame.selectBack");
		Assert.True(Active("scene1"));

		Scene.Click("StartGame.ClickSettingIcon");
		Scene.Click("StartGame.ClickMusic");
		Scene.Click("StartGame.ClickFacebook");
		// Each call walks child indices 4, 0, the row, then 1 from settingGameobj to reach a row's
		// state text.
		Assert.Equal(new[] { "OFF", "ON", "OFF" }, new[] { 0, 1, 2 }.Select(i => Label("settingGameobj", 4, 0, i, 1)));
		Assert.Equal(StartGame.musicOff, StartGame.music);
		Scene.Click("StartGame.ClickSettingOk");
		Assert.False(Active("settingGameobj"));

		Scene.Click("StartGame.OnSoundButtonClicked");
		Assert.Equal(1, Scene.Named("audioBg").GetComponent<AudioSource>().volume);
		Scene.Click("StartGame.OnSoundButtonClicked");
		Assert.Equal(0, Scene.Named("audio").GetComponent<AudioSource>().volume);

		// The not-enough-money dialog is switched on by hand so its Yes handler can be checked.
		Scene.Named("objMenuNotEnoughMoney").SetActive(true);
		Scene.Click("StartGame.notEnoughYes");
		Assert.True(Active("objStore"));
		Scene.Click("StartGame.backClickedStore");
		Assert.False(Active("objStore"));

		Scene.Click("StartGame.rateusYes");
		Assert.Equal(new[] { "market://details?id=com.zenvilin.pkp2" }, StandIn.OpenedUrls);

		Scene.Click("StartGame.exitYes");
		Assert.True(StandIn.QuitRequested);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void EscapeStepsBackAndTogglesTheExitDialog()
	{
		LaunchToMenu();
		Scene.Click("StartGame.clickStart");
		Scene.Click("StartGame.selectCharacterMellerex");
		// Each Escape steps back one screen: mission to player select, then to the menu, then it
		// opens and closes the exit dialog.
		StandIn.PressKey(KeyCode.Escape);
		StandIn.RunFrames(1);
		Assert.True(Active("objplayerSelected"));
		Assert.False(Active("objMellerexMission"));

		StandIn.PressKey(KeyCode.Escape);
		StandIn.RunFrames(1);
		Assert.True(Active("scene1"));
		Assert.False(Active("objMenuExit"));

		StandIn.PressKey(KeyCode.Escape);
		StandIn.RunFrames(1);
		Assert.True(Active("objMenuExit"));

		StandIn.PressKey(KeyCode.Escape);
		StandIn.RunFrames(1);
		Assert.False(Active("objMenuExit"));

		// With settings open, Escape must close them; exitNo must leave the exit dialog shut.
		Scene.Click("StartGame.ClickSettingIcon");
		StandIn.PressKey(KeyCode.Escape);
		StandIn.RunFrames(1);
		Assert.False(Active("settingGameobj"));
		Scene.Click("StartGame.exitNo");
		Assert.False(Active("objMenuExit"));
	}

	[Fact]
	public void LabelsShowTheBalanceAndTheDailyRewardAddsFiveHundredAfterADay()
	{
		LaunchToMenu();
		// The balance starts at 2000 on three labels, each reached by a path of child indices.
		Assert.Equal("2000", Label("objMellerexMission", 2, 3, 2));
		Assert.Equal("2000", Label("objStore", 5, 2));
		Assert.Equal("2000", Label("objInappPurchase", 5, 2));

		Scene.Click("StartGame.clickStart");
		// With no rmstime saved, Start shows no reward.
		Assert.False(Active("objMenuReward"));

		// A saved time 25 hours back is over a day old, so Start shows the reward; taking it gives
		// 2000 + 500 = 2500 on the next launch, and the dialog must not show again.
		PlayerPrefs.SetString("rmstime", DateTime.Now.AddHours(-25).ToString());
		LaunchToMenu();
		Scene.Click("StartGame.clickStart");
		Assert.True(Active("objMenuReward"));
		Scene.Click("StartGame.clickGetReward");
		Assert.False(Active("objMenuReward"));

		LaunchToMenu();
		Assert.Equal("2500", Label("objMellerexMission", 2, 3, 2));
		Scene.Click("StartGame.clickStart");
		Assert.False(Active("objMenuReward"));
	}

	[Fact]
	public void MissionsTwoAndThreeOpenOnlyWhenUnlocked()
	{
		// Without unlock prefs, neither mission button may open the chat scene.
		LaunchToMenu();
		Scene.Click("StartGame.selectMission2");
		Scene.Click("StartGame.selectMission3");
		Assert.False(Active("chatScene"));

		// Only mission two is unlocked here; the launched game must set thirdMissionUnlocked as
		// well.
		PlayerPrefs.SetInt("secondMissionUnlocked", 1);
		LaunchToMenu();
		Assert.Equal(1, PlayerPrefs.GetInt("thirdMissionUnlocked"));
		Scene.Click("StartGame.clickStart");
		// Mission two's slot shows its sprite and, after a frame, has one child, as mission
		// three's slot does.
		Assert.Equal("secondMissionSprite", Scene.Named("objMissions").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite.name);
		StandIn.RunFrames(1);
		Assert.Equal(1, Scene.Named("objMissions").transform.GetChild(1).childCount);
		Assert.Equal(1, Scene.Named("objMissions").transform.GetChild(2).childCount);
		// Mission three must then open the chat and store mission3 as the mission pref.
		Scene.Click("StartGame.selectMission3");
		Assert.True(Active("chatScene"));
		Assert.Equal("mission3", PlayerPrefs.GetString("mission"));
	}
}

using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MissionOneTests : GameTest
{
	static void OpenGlassGame()
	{
		PlayerPrefs.SetInt("rmsIntro", 1);
		Launch();
		StandIn.RunFrames(200);
		Scene.Click("StartGame.selectMission1");
		StandIn.RunFrames(1);
		Assert.True(Active("objMinigame"));
		Assert.True(Active("objRules"));
		Scene.Click("Cups.clickOkForObjective");
		for (int i = 0; i < 1000 && !Active("objSelectGlass"); i++) StandIn.RunFrames(1);
		Assert.True(Active("objSelectGlass"));
	}

	static void Pick(string glass)
	{
		cupHandler cup = Object.FindObjectsOfType<cupHandler>().Single(c => c.GetComponent<UnityEngine.UI.Image>().sprite.name == glass);
		cup.ClickCup();
		StandIn.RunFrames(1);
	}

	static string[] Achievements()
	{
		return PlayGamesPlatform.Instance.Reported.Select(r => r.id).ToArray();
	}

	[Fact]
	public void GlassGamePerfectPickOnTheFirstTryUnlocksItsAchievementAndChoosesThePerfectStory()
	{
		OpenGlassGame();
		Pick("glass_1");
		Assert.True(Scene.Named("arrow[]").transform.GetChild(1).gameObject.activeSelf);
		Assert.True(Active("continueObj"));
		Assert.False(Active("retryObj"));
		Assert.Equal(StartGame.storyPefect, StartGame.story);
		Assert.Contains(PlayGameServices.instance.bada_hai_to_behtar_hai, Achievements());
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void GlassGameUnderOffersRetryOverChoosesTheOverStoryAndAPerfectPickAfterAMissGivesNoAchievement()
	{
		OpenGlassGame();
		Pick("glass_0");
		Assert.True(Scene.Named("arrow[]").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Active("retryObj"));
		Assert.False(Active("continueObj"));
		Assert.Equal(1, PlayerPrefs.GetInt("findballfailcount"));

		Scene.Click("Cups.retryClick");
		StandIn.RunFrames(1);
		for (int i = 0; i < 1000 && !Active("objSelectGlass"); i++) StandIn.RunFrames(1);
		Pick("glass_1");
		Assert.True(Scene.Named("arrow[]").transform.GetChild(1).gameObject.activeSelf);
		Assert.DoesNotContain(PlayGameServices.instance.bada_hai_to_behtar_hai, Achievements());

		Scene.Click("Cups.retryClick");
		StandIn.RunFrames(1);
		for (int i = 0; i < 1000 && !Active("objSelectGlass"); i++) StandIn.RunFrames(1);
		Pick("glass_2");
		Assert.True(Scene.Named("arrow[]").transform.GetChild(2).gameObject.activeSelf);
		Assert.True(Active("continueObj"));
		Assert.Equal(StartGame.storyOver, StartGame.story);
	}

	[Fact]
	public void TheGlassResultOpensItsRestaurant()
	{
		PlayerPrefs.SetInt("rmsIntro", 1);
		Launch();
		StartGame.story = StartGame.storyOver;
		Scene.Click("StartGame.clickMingameContinue");
		Assert.True(Active("ObjrestaurentOver"));
		Assert.False(Active("Objrestaurent"));

		Launch();
		StartGame.story = StartGame.storyPefect;
		Scene.Click("StartGame.clickMingameContinue");
		Assert.True(Active("Objrestaurent"));
		Assert.False(Active("ObjrestaurentOver"));
	}

	static void Choose(string method, string text)
	{
		Assert.True(RunUntil(() => Object.FindObjectsOfType<options>().Any(o => o.getText() == text), 15));
		Object.FindObjectsOfType<options>().Single(o => o.getText() == text).GetType().GetMethod(method)
			.Invoke(Object.FindObjectsOfType<options>().Single(o => o.getText() == text), null);
	}

	[Fact]
	public void PerfectRestaurantPlaysThroughTheFadeToTheRoomWhoseWinUnlocksMissionTwo()
	{
		PlayerPrefs.SetInt("rmsIntro", 1);
		Launch();
		StartGame.story = StartGame.storyPefect;
		Scene.Click("StartGame.clickMingameContinue");
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 1, 0, 0, 0) == "I will have whatever you choose.", 5));
		Assert.True(Scene.Named("chikuExpressions[]").transform.Find("Happy").gameObject.activeSelf);

		Choose("selectOption", "Pasta for two");
		Assert.True(RunUntil(() => GUI.drawn.Any(d => "Later that night".Equals(d.what)), 5));
		Assert.True(RunUntil(() => Active("ObjRoomBg"), 20));
		Assert.True(RunUntil(() => !GameObject.Find("Fader"), 10));

		Choose("selectOptionRoom", "Call again");
		Assert.True(RunUntil(() => Active("ObjGamewin"), 5));
		Assert.Equal(1, PlayerPrefs.GetInt("secondMissionUnlocked"));
		Assert.Contains(PlayGameServices.instance.mr_einstein, Achievements());
		Assert.Contains(PlayGameServices.instance.ek_goli_shikari, Achievements());
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void OverRestaurantAnswersItsDecisionAndItsRoomGoesOnWithItsStoryToGameOver()
	{
		PlayerPrefs.SetInt("rmsIntro", 1);
		Launch();
		StartGame.story = StartGame.storyOver;
		Scene.Click("StartGame.clickMingameContinue");
		Choose("selectOptionOver", "Just coffee");
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 0, 0, 0, 0) == "Only coffee? Fine.", 5));
		Assert.True(RunUntil(() => Active("ObjRoomBg"), 20));

		Choose("selectOptionRoom", "Go to sleep");
		Assert.True(RunUntil(() => Active("ObjGameOver"), 5));
		Assert.Equal(1, PlayerPrefs.GetInt("m1failcount"));
		Assert.Equal(0, PlayerPrefs.GetInt("secondMissionUnlocked"));
		Assert.Empty(StandIn.Errors);
	}
}

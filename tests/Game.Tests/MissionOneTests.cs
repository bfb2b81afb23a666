/*
 * Plays mission one from the menu through the glass-picking minigame, the restaurant branch its
 * result selects, and the room scene that ends in a win or a game over. Each fact checks which
 * scene objects are active, the static StartGame.story, PlayerPrefs counters and the achievement
 * ids reported to PlayGamesPlatform. OpenGlassGame must bring up the selection view before Pick
 * can find the cups. The restaurant facts skip the minigame by setting StartGame.story themselves
 * before clicking continue.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MissionOneTests : GameTest
{
	/// <summary>
	/// Goes from the menu into mission one, dismisses the rules and returns once the glass
	/// selection view is active. Waiting is capped at 1000 frames, and the assertion fails if the
	/// view never appears.
	/// </summary>
	static void OpenGlassGame()
	{
		LaunchToMenu();
		Scene.Click("StartGame.selectMission1");
		StandIn.RunFrames(1);
		Assert.True(Active("objMinigame"));
		Assert.True(Active("objRules"));
		Scene.Click("Cups.clickOkForObjective");
		Assert.True(RunFramesUntil(() => Active("objSelectGlass"), 1000));
	}

	static void Pick(string glass)
	{
		// Finds the cup by its sprite name. Single throws when no cup or more than one cup shows
		// that sprite, so the name must be unique on screen.
		cupHandler cup = Object.FindObjectsOfType<cupHandler>().Single(c => c.GetComponent<UnityEngine.UI.Image>().sprite.name == glass);
		cup.ClickCup();
		StandIn.RunFrames(1);
	}

	static string[] Achievements()
	{
		// Reduces each reported entry to its id so the facts can compare it directly with the
		// PlayGameServices ids.
		return PlayGamesPlatform.Instance.Reported.Select(r => r.id).ToArray();
	}

	[Fact]
	public void GlassGamePerfectPickOnTheFirstTryUnlocksItsAchievementAndChoosesThePerfectStory()
	{
		OpenGlassGame();
		Pick("glass_1");
		// The arrow[] child index matches the glass number: child 1 for glass_1 here, and children
		// 0 and 2 for glass_0 and glass_2 in the next fact.
		Assert.True(Scene.Named("arrow[]").transform.GetChild(1).gameObject.activeSelf);
		Assert.True(Active("continueObj"));
		Assert.False(Active("retryObj"));
		Assert.Equal(StartGame.storyPefect, StartGame.story);
		Assert.Contains(PlayGameServices.instance.bada_hai_to_behtar_hai, Achievements());
		Scene.Click("StartGame.clickMingameContinue");
		Assert.True(Active("Objrestaurent"));
		Assert.False(Active("continueObj"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void GlassGameUnderOffersRetryOverChoosesTheOverStoryAndAPerfectPickAfterAMissGivesNoAchievement()
	{
		OpenGlassGame();
		// glass_0 offers only retry and stores the miss, so findballfailcount reads 1.
		Pick("glass_0");
		Assert.True(Scene.Named("arrow[]").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Active("retryObj"));
		Assert.False(Active("continueObj"));
		Assert.Equal(1, PlayerPrefs.GetInt("findballfailcount"));

		Scene.Click("Cups.retryClick");
		StandIn.RunFrames(1);
		Assert.True(RunFramesUntil(() => Active("objSelectGlass"), 1000));
		// After a miss, a perfect pick still lights arrow 1 but reports no achievement, because
		// the achievement is tied to the first try.
		Pick("glass_1");
		Assert.True(Scene.Named("arrow[]").transform.GetChild(1).gameObject.activeSelf);
		Assert.DoesNotContain(PlayGameServices.instance.bada_hai_to_behtar_hai, Achievements());

		// Retry is still offered after the perfect pick here, and the third pick, glass_2, gives
		// continue with storyOver.
		Scene.Click("Cups.retryClick");
		StandIn.RunFrames(1);
		Assert.True(RunFramesUntil(() => Active("objSelectGlass"), 1000));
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
		// Setting the static story directly picks the restaurant branch. Launch runs between the
		// two halves, and each half checks that only its own restaurant object is active.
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

	[Fact]
	public void PerfectRestaurantPlaysThroughTheFadeToTheRoomWhoseWinUnlocksMissionTwo()
	{
		PlayerPrefs.SetInt("rmsIntro", 1);
		Launch();
		StartGame.story = StartGame.storyPefect;
		Scene.Click("StartGame.clickMingameContinue");
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 1, 0, 0, 0) == "I will have whatever you choose.", 5));
		Assert.True(Scene.Named("chikuExpressions[]").transform.Find("Happy").gameObject.activeSelf);

		// Each scene takes its choice through its own select method: selectOption in the perfect
		// restaurant, selectOptionOver in the over one, and selectOptionRoom in the room.
		Option("Pasta for two", 15).selectOption();
		Assert.True(RunUntil(() => GUI.drawn.Any(d => "Later that night".Equals(d.what)), 5));
		Assert.True(RunUntil(() => Active("ObjRoomBg"), 20));
		// GameObject.Find returns null once no Fader exists, and negating it gives true, so the
		// choice is made only after the fade object is gone.
		Assert.True(RunUntil(() => !GameObject.Find("Fader"), 10));

		Option("Call again", 15).selectOptionRoom();
		Assert.True(RunUntil(() => Active("ObjGamewin"), 5));
		// A room win stores secondMissionUnlocked as 1 and reports two achievements.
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
		Option("Just coffee", 15).selectOptionOver();
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 0, 0, 0, 0) == "Only coffee? Fine.", 5));
		Assert.True(RunUntil(() => Active("ObjRoomBg"), 20));

		Option("Go to sleep", 15).selectOptionRoom();
		Assert.True(RunUntil(() => Active("ObjGameOver"), 5));
		// The game over adds 1 to m1failcount. secondMissionUnlocked reads 0 because GetInt
		// returns 0 for a key that was never written.
		Assert.Equal(1, PlayerPrefs.GetInt("m1failcount"));
		Assert.Equal(0, PlayerPrefs.GetInt("secondMissionUnlocked"));

		// Retry returns to the minigame screen. StartGame.story still holds storyOver, so
		// continuing leads straight back to the over restaurant.
		Scene.Click("startMissions.gameOverClickRetry");
		Assert.True(Active("objMinigame"));
		Scene.Click("StartGame.clickMingameContinue");
		Option("Just coffee", 15).selectOptionOver();
		Assert.True(RunUntil(() => Active("ObjRoomBg"), 20));
		Assert.Empty(StandIn.Errors);
	}
}

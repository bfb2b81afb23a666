/*
 * Covers mission two in the coffee shop: the scripted opening, three gift boxes with different
 * prices, the find-the-ball minigame that earns coins, and coin packs bought through Billing.
 * OpenCoffeeShop writes the unlock flag and the balance into PlayerPrefs before LaunchToMenu. It
 * deletes thirdMissionUnlocked after launch, so the unlock a win brings can be checked starting
 * from 0. Coins move through StartGame.totalCurrency and are kept in rmsAmount, which a later
 * Launch reads back.
 */
using System.Linq;
using Billing;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MissionTwoTests : GameTest
{
	static void OpenCoffeeShop(int balance)
	{
		PlayerPrefs.SetInt("secondMissionUnlocked", 1);
		PlayerPrefs.SetInt("rmsAmount", balance);
		LaunchToMenu();
		// The key is deleted after launching, so GetInt reads 0 until a win writes it again.
		PlayerPrefs.DeleteKey("thirdMissionUnlocked");
		Scene.Click("StartGame.selectMission2");
		Assert.True(Active("ObjCoffeeshop"));
	}

	static void OpenGifts()
	{
		Assert.True(RunUntil(() => Active("giftObj"), 20));
	}

	/// <summary>With too few coins the story sends the player to find the ball, then to the coin store.</summary>
	static void ToMinigame()
	{
		Assert.True(RunUntil(() => Active("objMinigameFindBall"), 20));
	}

	static string[] Achievements()
	{
		return PlayGamesPlatform.Instance.Reported.Select(r => r.id).ToArray();
	}

	[Fact]
	public void CoffeeShopPlaysItsSpeakersWalkPropsAndPriceAndTheFreeGiftLeadsToADecision()
	{
		OpenCoffeeShop(2000);
		Vector3 waiterStart = Scene.Named("waiterObject").transform.localPosition;
		Assert.True(RunUntil(() => Label("waiterBubbles[]", 0, 0, 0, 0) == "Welcome! A table by the window?", 5));
		Assert.True(RunUntil(() => Label("mellerexBubbles[]", 0, 0, 0, 0) == "Two coffees, please.", 5));
		Assert.NotEqual(waiterStart, Scene.Named("waiterObject").transform.localPosition);
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 0, 0, 0, 0) == "And a slice of cake for me.", 5));
		Assert.True(Scene.Named("propsExpressions[]").transform.Find("Menu").gameObject.activeSelf);
		// The order costs 100: a starting balance of 2000 becomes 1900.
		Assert.True(RunUntil(() => StartGame.totalCurrency == 1900, 5));
		Assert.True(RunUntil(() => Scene.Named("waiterExpressions[]").transform.Find("Angry").gameObject.activeSelf, 5));

		OpenGifts();
		Assert.False(Active("objMinigameFindBall"));
		// Box 1 is free. It leads to a choice, and staying quiet ends in a game over that adds 1
		// to m2failcount and leaves mission three locked.
		Scene.Click("startMissions.giftboxClick1");
		Assert.False(Active("giftObj"));
		Option("Stay quiet", 5).selectOptionCoffeShop();
		Assert.True(RunUntil(() => Active("ObjGameOver"), 5));
		Assert.Equal(1, PlayerPrefs.GetInt("m2failcount"));
		Assert.Equal(0, PlayerPrefs.GetInt("thirdMissionUnlocked"));

		Launch();
		// Relaunching reads the stored balance back, so the coffee charge of 100 has persisted.
		Assert.Equal(1900, StartGame.totalCurrency);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheHelpShownFirstBuysTheBoxThatOpenedItAndTheChocolatesWinUnlocksMissionThree()
	{
		OpenCoffeeShop(2000);
		OpenGifts();
		Scene.Click("startMissions.giftboxClick2");
		Assert.True(Active("objMenuCurrencyHelp"));
		// The help screen opens before any charge. Confirming it takes 650 for box 2 (1900 to
		// 1250) and 400 for box 3 (1900 to 1500).
		Assert.Equal(1900, StartGame.totalCurrency);
		Scene.Click("startMissions.clickHelpOk");
		Assert.Equal(1250, StartGame.totalCurrency);
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 0, 0, 0, 0) == "Chocolates! My favourite.", 5));
		Assert.True(RunUntil(() => Active("ObjGamewin"), 10));
		Assert.Equal(1, PlayerPrefs.GetInt("thirdMissionUnlocked"));
		Assert.Equal(1250, PlayerPrefs.GetInt("rmsAmount"));
		Assert.Contains(PlayGameServices.instance.love_chocolates, Achievements());
		Assert.Contains(PlayGameServices.instance.its_done_in_first_attempt, Achievements());

		// Clearing all prefs lets the second run start over, with the help screen shown again for
		// box 3.
		PlayerPrefs.DeleteAll();
		OpenCoffeeShop(2000);
		OpenGifts();
		Scene.Click("startMissions.giftboxClick3");
		Assert.True(Active("objMenuCurrencyHelp"));
		Scene.Click("startMissions.clickHelpOk");
		Assert.Equal(1500, StartGame.totalCurrency);
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 0, 0, 0, 0) == "Flowers, how lovely.", 5));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void WithTooFewCoinsAGiftIsRefusedAndTheOtherBoxChargesItsOwnPrice()
	{
		// The balance is 600, and 500 after the coffee. Box 2's price of 650 is more than 500, so
		// confirming opens the not-enough-money view and nothing is charged.
		OpenCoffeeShop(600);
		Scene.Click("CoffeeShopHandler.pauseGame");
		ToMinigame();
		Scene.Click("startMissions.clickedMinigameContinue");
		Assert.True(RunUntil(() => Active("objInappPurchase"), 5));
		Scene.Click("startMissions.backClickedInapp");
		OpenGifts();

		Scene.Click("startMissions.giftboxClick2");
		Scene.Click("startMissions.clickHelpOk");
		Assert.True(Active("objMenuNotEnoughMoney"));
		Assert.Equal(500, StartGame.totalCurrency);
		Scene.Click("StartGame.notEnoughNo");

		// Box 3 charges at once here, with no help screen in between: 500 - 400 = 100.
		Scene.Click("startMissions.giftboxClick3");
		Assert.Equal(100, StartGame.totalCurrency);
		Assert.True(RunUntil(() => Label("chikuBubbles[]", 0, 0, 0, 0) == "Flowers, how lovely.", 5));
		Assert.Empty(StandIn.Errors);
	}

	static cupHandlerBall[] Shuffle()
	{
		Scene.Click("CupsBall.clickOkForObjective");
		Assert.True(RunFramesUntil(() => Active("objSelectGlass"), 1000));
		return Object.FindObjectsOfType<cupHandlerBall>();
	}

	static void Pick(bool ball)
	{
		// Picks the first cup whose sprite is or is not "White_Ball". First throws if no cup
		// matches.
		Shuffle().First(c => (c.GetComponent<UnityEngine.UI.Image>().sprite.name == "White_Ball") == ball).ClickCupOfBall();
		StandIn.RunFrames(1);
	}

	[Fact]
	public void FindTheBallPaysAHundredCostsFiftyCountsAHatTrickAndContinuesTheStory()
	{
		OpenCoffeeShop(1000);
		ToMinigame();
		Pick(false);
		// Balance trace: 1000 - 100 for the coffee - 50 for the miss = 850.
		Assert.Equal(850, StartGame.totalCurrency);
		Assert.Equal("inCorrect", Label("status", 1));
		Assert.True(Active("ballRetryObj"));
		Assert.True(Active("ballContinueObj"));

		for (int win = 1; win <= 3; win++)
		{
			Scene.Click("CupsBall.retryClick");
			StandIn.RunFrames(1);
			Pick(true);
			// Each correct pick after a retry adds 100, giving 950, 1050 and 1150. The hat-trick
			// achievement appears only after the third win.
			Assert.Equal(850 + 100 * win, StartGame.totalCurrency);
			Assert.Equal(win == 3, Achievements().Contains(PlayGameServices.instance.shikari_is_on_hattrick));
		}
		Assert.Equal(1150, PlayerPrefs.GetInt("rmsAmount"));

		Scene.Click("startMissions.clickedMinigameContinue");
		Assert.False(Active("objMinigameFindBall"));
		Assert.True(RunUntil(() => Label("mellerexBubbles[]", 0, 0, 0, 0) == "Or I could just buy some.", 5));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void CoinPacksAreCreditedOnlyWhenTheStoreAnswersPaid()
	{
		OpenCoffeeShop(600);
		ToMinigame();
		Scene.Click("startMissions.clickedMinigameContinue");
		Assert.True(RunUntil(() => Active("objInappPurchase"), 5));

		Scene.Click("startMissions.PackPurchase", "com.zenvilin.pkp2_pack1");
		// Before the store is told to answer paid, the pack click credits nothing and the balance
		// stays at 500.
		Assert.Equal(500, StartGame.totalCurrency);

		BillingStore.AnswerPaidForTest(true);
		Scene.Click("startMissions.PackPurchase", "com.zenvilin.pkp2_pack1");
		// Pack 1 adds 1600 (2100), pack 2 adds 2400 (4500) and pack 3 adds 2880 (7380). The total
		// is also stored as rmsAmount.
		Assert.Equal(2100, StartGame.totalCurrency);
		Scene.Click("startMissions.PackPurchase", "com.zenvilin.pkp2_pack2");
		Assert.Equal(4500, StartGame.totalCurrency);
		Scene.Click("startMissions.PackPurchase", "com.zenvilin.pkp2_pack3");
		Assert.Equal(7380, StartGame.totalCurrency);
		Assert.Equal(7380, PlayerPrefs.GetInt("rmsAmount"));

		Scene.Click("startMissions.backClickedInapp");
		Assert.False(Active("objInappPurchase"));
		OpenGifts();
		Assert.Empty(StandIn.Errors);
	}
}

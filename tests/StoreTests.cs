/*
 * Runs the Amazon and StoreKit purchase providers, the GameCircle provider and the Propeller
 * provider, then checks which game keys their events report and which SDK calls they write to the
 * console. The constructor maps game keys to service IDs in the local parameters and redirects the
 * console into a buffer, and Dispose restores the console afterwards. The tests feed results back
 * through the SDK managers' static callbacks and check that the IDs come back as game keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The stores, GameCircle and Propeller adapters, through their SDK stand-ins.</summary>
public class StoreTests : IDisposable
{
	readonly TextWriter stdout = Console.Out;
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// The purchase event handlers set these to the game key reported.
	/// </summary>
	string failed, bought;
	/// <summary>
	/// These count the init and restore success events.
	/// </summary>
	int inits, restores;

	public StoreTests()
	{
		Scene.New();
		// Each key added here maps a game key to the service ID the providers must send, so logged
		// calls show com.game.unlock rather than unlock_all.
		var local = AdapterTests.LocalParameters();
		local["unlock_all"] = "com.game.unlock";
		local["best_time"] = "board.time";
		local["winner"] = "ach.win";
		// Every SDK call logged from here on lands in log, where Logged can check it.
		Console.SetOut(log);
		Application.platform = RuntimePlatform.Android;
	}

	public void Dispose() { Console.SetOut(stdout); }

	static T Make<T>() where T : Component { return new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>(); }

	/// <summary>
	/// Appending the newline makes this match a whole logged line, not only a prefix of a longer
	/// call.
	/// </summary>
	bool Logged(string line) { return log.ToString().Contains(line + Environment.NewLine); }

	[Fact]
	public void AmazonStoreAnswersUnpaidThenTakesAPaidPurchaseAndPrices()
	{
		var p = Make<AmazonIAPProvider>();
		p.Initialize(null);
		p.PurchaseFailEvent += k => failed = k;
		p.PurchaseSucesfullEvent += k => bought = k;
		p.InitInappsSuccessfullEvent += () => inits++;
		p.InitInapps(new[] { "unlock_all" });
		p.BuyInapp("unlock_all");
		// Before any receipt arrives, the purchase request is logged under the mapped SKU and the
		// buy is reported as failed.
		Assert.True(Logged("AmazonIAP.initiatePurchaseRequest(com.game.unlock)") && inits == 1 && failed == "unlock_all" && !p.IsInappBought("unlock_all"));
		// A receipt for the SKU is reported back as the game key unlock_all.
		AmazonIAPManager.purchaseSuccessful(new AmazonReceipt { sku = "com.game.unlock" });
		Assert.True(bought == "unlock_all" && p.IsInappBought("unlock_all"));
		AmazonIAPManager.itemDataRequestFinished(new List<string>(), new List<AmazonItem> { new AmazonItem { sku = "com.game.unlock", price = "$0.99" } });
		string symbol;
		Assert.Equal("$0.99", p.GetInappPrice("unlock_all", true, out symbol));
	}

	[Fact]
	public void StoreKitAnswersUnpaidThenTakesAPaidPurchaseRestoresAndPrices()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		var p = Make<StoreKitProvider>();
		p.Initialize();
		p.PurchaseFailEvent += k => failed = k;
		p.PurchaseSucesfullEvent += k => bought = k;
		p.InitInappsSuccessfullEvent += () => inits++;
		p.RestoreInappsSuccessfullEvent += () => restores++;
		p.InitInapps(new[] { "unlock_all" });
		p.BuyInapp("unlock_all");
		Assert.True(Logged("StoreKitBinding.purchaseProduct(com.game.unlock, 1)") && inits == 1 && failed == "unlock_all" && !p.IsInappBought("unlock_all"));
		StoreKitManager.purchaseSuccessful("com.game.unlock");
		p.RestoreInapps();
		Assert.True(bought == "unlock_all" && p.IsInappBought("unlock_all") && restores == 1);
		StoreKitManager.productListReceived(new List<StoreKitProduct> { new StoreKitProduct { productIdentifier = "com.game.unlock", price = "0.99", formattedPrice = "$0.99", currencySymbol = "$" } });
		string symbol;
		// Passing false returns the bare price, and passing true returns the formatted price with
		// the currency symbol in the out parameter.
		Assert.Equal("0.99", p.GetInappPrice("unlock_all", false, out symbol));
		Assert.True(p.GetInappPrice("unlock_all", true, out symbol) == "$0.99" && symbol == "$");
	}

	[Fact]
	public void GameCircleReportsRankScoresAndUnlockedAchievements()
	{
		var p = Make<AmazonGameCircleProvider>();
		string rank = null;
		p.GetWorldRankSucesfullEvent += r => rank = r;
		p.Initialize();
		// Reported while the service is down, a full achievement is not kept as complete.
		AGSClient.ServiceNotReady("offline");
		// A 100-percent report is made here while the service is down.
		p.ReportAchievement("winner", 100);
		Assert.False(p.IsAchievementReached("winner"));
		AGSClient.ServiceReady();
		AGSAchievementsClient.RequestAchievementsCompleted(new List<AGSAchievement> { new AGSAchievement { id = "ach.win", isUnlocked = true } });
		p.GetWorldRank("best_time");
		// The second argument comes back through GetWorldRankSucesfullEvent as the text "7".
		AGSLeaderboardsClient.RequestLocalPlayerScoreSucceeded("board.time", 7, 1234);
		p.ReportScore(99, "best_time");
		Assert.True(p.IsAchievementReached("winner") && rank == "7" && Logged("AGSLeaderboardsClient.SubmitScore(board.time, 99)"));
	}

	[Fact]
	public void KeysMissingFromTheLocalParametersReachNoService()
	{
		// The constructor leaves the platform at Android for every provider made in this test.
		var gc = Make<AmazonGameCircleProvider>();
		gc.Initialize();
		gc.GetWorldRank("no_board");
		gc.ReportScore(5, "no_board");
		var store = Make<StoreKitProvider>();
		store.Initialize();
		store.BuyInapp("no_inapp");
		store.InitInapps(new[] { "unlock_all", "no_inapp" });
		Assert.DoesNotContain("AGSLeaderboardsClient.", log.ToString());
		Assert.DoesNotContain("StoreKitBinding.", log.ToString());
	}

	[Fact]
	public void PropellerKeepsAStartedMatchAndReportsItOnce()
	{
		var p = Make<PropellerSDKProvider>();
		p.Initialize();
		int starts = 0;
		p.StartMatchEvent += () => starts++;
		// With no match started yet, only the plain launch succeeds.
		Assert.True(p.LaunchPropeller() && !p.LaunchPropellerAferMatch(10));
		p.SendMessage("SdkCompletedWithMatch", new Dictionary<string, string> { { "matchID", "m1" }, { "tournamentID", "t1" } });
		// A newly made provider still sees the match that the first provider was given.
		var next = Make<PropellerSDKProvider>();
		next.Initialize();
		Assert.True(starts == 1 && next.LaunchPropellerAferMatch(42) && !next.LaunchPropellerAferMatch(42));
		// The kept match IDs are sent with the score appended under the key "score".
		Assert.True(Logged("PropellerSDK.LaunchWithMatchResult([[matchID, m1], [tournamentID, t1], [score, 42]], PropellerSDKProvider)"));
		var later = Make<PropellerSDKProvider>();
		later.Initialize();
		// The match has already been reported once, so a third provider has nothing to launch
		// with.
		Assert.False(later.LaunchPropellerAferMatch(42));
	}
}

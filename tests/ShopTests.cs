/*
 * Tests the shop by driving the game with Play's typed commands (clicks and frame counts) after
 * Play.Start, then checking scene objects, TextMesh texts, GameStatus coins and the save file.
 * Most tests reach the shop through OpenShop; the popup test plays into a level instead. Purchases
 * are finished by Unibiller.CompletePurchase, and Facebook answers come from RaiseFb. Play.Start
 * resets the game's shared statics, and the assembly disables parallel tests, so the tests run one
 * after another.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The shop's pages, coin packs, free coins and exits, and the in-game shop popup.
public class ShopTests
{
	// from the start: title -> Play -> Upgrades1 -> Next -> Upgrades2 -> Shop
	static void OpenShop ()
	{
		// With no path, Play.Start picks a new random temp save file, so coins and reward flags
		// start as in a new game.
		Play.Start ();
		// the upgrades tutorial shows on the first visit of a session
		Play.Run ("frames 1800", "click PlayButton_TitleScreen", "frames 120", "click NextButton_Upgrades1", "frames 300",
			"click CloseButton_StoryPopup", "frames 30", "click ShopButton_Upgrades2", "frames 120");
		Assert.NotNull (GameObject.Find ("Shop(Clone)"));
	}

	static string Text (TextIds id)
	{
		// The enum member's name is the text key, so TextIds.purchaseFailed_id looks up
		// "purchaseFailed_id".
		return Singleton<GameManager>.Instance.GetTextmanager ().GetText (id.ToString ());
	}

	// only page N and its cover show
	static void AssertPage (int page)
	{
		// There are two pages, 0 and 1, and both the cover's renderer and the page object must
		// match the expected page.
		for (int i = 0; i < 2; i++) {
			Assert.Equal (i == page, GameObject.Find ("Cover_" + i).renderer.enabled);
			Assert.Equal (i == page, GameObject.Find ("ShopItems/Page_" + i) != null);
		}
	}

	// the Facebook plug-in's answer, raised by the test (the stand-in is never signed in)
	static void RaiseFb (string eventName, params object[] args)
	{
		// The static field holds the event's delegate; null means nothing has subscribed, so
		// nothing is raised, otherwise every subscriber gets the args.
		Delegate handlers = (Delegate)typeof(FbEvents).GetField (eventName, BindingFlags.Static | BindingFlags.NonPublic).GetValue (null);
		if (handlers != null)
			handlers.DynamicInvoke (args);
	}

	[Fact]
	public void PagesTurnAndWrapAndTheCoverShowsAfterTheAnimation ()
	{
		OpenShop ();
		AssertPage (0);
		Play.Run ("click ShopNextPack", "frames 30");
		// Thirty frames into the turn, page 1 isn't built yet and cover 0 still shows; forty more
		// frames finish the switch.
		Assert.Equal ("ShopPageTurn", GameObject.Find ("Shop").GetComponent<Animator> ().state);
		Assert.Null (GameObject.Find ("ShopItems/Page_1"));
		Assert.True (GameObject.Find ("Cover_0").renderer.enabled);
		Play.Run ("frames 40");
		AssertPage (1);
		// Next from page 1 wraps to page 0, and Previous from page 0 wraps to page 1.
		Play.Run ("click ShopNextPack", "frames 70");
		AssertPage (0);
		Play.Run ("click ShopPreviousPack", "frames 70");
		AssertPage (1);
		Play.Run ("click Page_0", "frames 70");
		AssertPage (0);
	}

	[Fact]
	public void APackPurchaseFailsUnpaidAndOnlyACompletedOneMovesTheCoins ()
	{
		OpenShop ();
		int coins = Play.Status.GetTotalCoins ();
		// No purchase is completed, so after two frames the click reports failure and pays
		// nothing.
		Play.Run ("click pack2", "frames 2");
		Assert.Equal (Text (TextIds.purchaseFailed_id), Play.Text ("ShowText"));
		Assert.Equal (coins, Play.Status.GetTotalCoins ());
		// the message holds the clicks until it is closed
		Play.Run ("click ShopNextPack", "frames 70");
		AssertPage (0);
		Play.Run ("click CloseBtn_Info_PopUp", "frames 2");
		Assert.Null (GameObject.Find ("Info_PopUp"));
		Play.Run ("click ShopNextPack", "frames 70");
		AssertPage (1);

		// Completing item 1 adds 1500 coins and turns ads off. Unibiller's own balance stays 0, so
		// the coins land in the game's count and in the save file.
		Unibiller.CompletePurchase (Unibiller.AllPurchasableItems [1]);
		Play.Run ("frames 2");
		Assert.Equal (coins + 1500, Play.Status.GetTotalCoins ());
		Assert.Equal ((coins + 1500).ToString (), Play.Text ("CoinsText"));
		Assert.False (Play.Status.savedProperties.showAds);
		Assert.Equal (0m, Unibiller.GetCurrencyBalance ("Coins"));
		Assert.Contains ("<coinsGlobal>" + (coins + 1500) + "</coinsGlobal>", File.ReadAllText (Host.prefsPath));
		Assert.Equal (Text (TextIds.purchaseSuccessful_id), Play.Text ("ShowText"));
	}

	[Fact]
	public void AWatchedVideoPaysThirtyCoins ()
	{
		OpenShop ();
		int coins = Play.Status.GetTotalCoins ();
		// The video button is on page 1, so the page is turned first.
		Play.Run ("click ShopNextPack", "frames 70", "click WatchVideo", "frames 2");
		Assert.Equal (coins + 30, Play.Status.GetTotalCoins ());
		Assert.Equal ((coins + 30).ToString (), Play.Text ("CoinsText"));
		Assert.Equal ("30 " + Text (TextIds.coinsReward_id), Play.Text ("ShowText"));
	}

	[Fact]
	public void FacebookErrorsPayNothingAndEachSuccessPaysOnce ()
	{
		OpenShop ();
		int coins = Play.Status.GetTotalCoins ();
		// the like's handler stays until a like comes: tapped twice, and again in a reopened shop
		Play.Run ("click ShopNextPack", "frames 70", "click FbShare", "click FbLike", "click FbLike", "click BackButton_Menu",
			"frames 150", "click ShopButton_Upgrades2", "frames 120", "click ShopNextPack", "frames 70", "click FbLike", "frames 2");
		// These taps got no answer, so no loading indicator, popup or coins remain.
		Assert.False (GeneralFunctions.loadingIndicatorShown);
		Assert.Null (GameObject.Find ("Info_PopUp"));
		Assert.Equal (coins, Play.Status.GetTotalCoins ());

		// a share, tapped twice, that succeeds before the error would come; each reward is saved
		// as taken
		Host.pointed = GameObject.Find ("FbShare");
		// Pressing FbShare through Host and calling ShareOnFacebook directly gives two share
		// requests before the success is raised; only one reward of 100 is paid.
		Host.MouseDown ();
		Host.Frame ();
		UnityEngine.Object.FindObjectOfType<ShopController> ().ShareOnFacebook ();
		RaiseFb ("onShareSuccess");
		Host.MouseUp ();
		Play.Run ("frames 2");
		Assert.Equal (coins + 100, Play.Status.GetTotalCoins ());
		// Alpha 0.5 on the button text marks a reward as taken.
		Assert.Equal (0.5f, GameObject.Find ("FbShareText").GetComponent<TextMesh> ().color.a);
		Assert.False (Singleton<GameManager>.Instance.GetSaveManager ().Load ().fbShareAvailable);
		Play.Run ("click CloseBtn_Info_PopUp", "frames 2");

		// A true like answer pays the second 100, so the total is coins + 200.
		RaiseFb ("onPageIsLiked", true);
		Play.Run ("frames 2", "click CloseBtn_Info_PopUp", "frames 2");
		Assert.Equal (coins + 200, Play.Status.GetTotalCoins ());
		Assert.Equal (0.5f, GameObject.Find ("FbLikeText").GetComponent<TextMesh> ().color.a);
		Assert.False (Singleton<GameManager>.Instance.GetSaveManager ().Load ().fbLikeAvailable);

		// With both rewards taken, new taps and answers add nothing.
		Play.Run ("click FbShare", "click FbLike", "frames 2");
		RaiseFb ("onShareSuccess");
		RaiseFb ("onPageIsLiked", true);
		Assert.Equal (coins + 200, Play.Status.GetTotalCoins ());
	}

	[Fact]
	public void BackNextUpgradesAndSkinsLeaveTheShop ()
	{
		OpenShop ();
		// The two arrays pair by index: Back and Upgrades both return to Upgrades2.
		string[] buttons = { "BackButton_Menu", "UpgradesButton_Upgrades2", "SkinsButton_Upgrades2", "NextButton_Upgrades2" };
		string[] screens = { "Upgrades2(Clone)", "Upgrades2(Clone)", "Skins(Clone)", "LevelSelect(Clone)" };
		for (int i = 0; i < buttons.Length; i++) {
			if (i > 0) {
				// After the first pass, the shop is reopened from whatever menu is showing, with
				// no delay.
				Singleton<MenuController>.Instance.LoadMenu (MenuInterfaces.Shop, UnityEngine.Object.FindObjectOfType<GenericMenuInterfaceController> ().gameObject, 0f);
				Play.Run ("frames 120");
			}
			Play.Run ("click " + buttons [i], "frames 150");
			Assert.Null (GameObject.Find ("Shop(Clone)"));
			Assert.NotNull (GameObject.Find (screens [i]));
		}
	}

	[Fact]
	public void BelowThirtyCoinsContinueOpensTheShopPopupWhoseCloseBringsItBack ()
	{
		Play.Start ();
		// This waits up to 3000 frames for the garage scene.
		for (int i = 0; i < 3000 && Host.loadedScene != SceneNames.Garage_Small.ToString (); i++)
			Host.Frame ();
		Play.Run ("frames 60");
		Play.Status.SetCurrentLevel (0, 0, 0);
		GameStatus.currentLevel = "Pack0_World0_Level0";
		Singleton<GameManager>.Instance.GetAssetLoader ().LoadNewScene (GameStatus.currentLevel, true, LoadingDirection.Default);
		Play.Run ("frames 5", "click CloseButton_StoryPopup", "frames 2");
		// This spends every coin, so the total is 0, below the thirty that Continue needs.
		Play.Status.BuyWithCoins (Play.Status.GetTotalCoins ());
		// With no coins, Continue replaces the failed-level popup with the shop popup.
		Play.Run ("frames 3700", "click ContinuetButton_InGameLevelCompletedPopup", "frames 5");
		Assert.Null (GameObject.Find (PopupNames.LevelFailedContinue_Popup.ToString ()));
		Assert.NotNull (GameObject.Find (PopupNames.Shop_Popup.ToString ()));
		// An unpaid pack in the popup prints nothing and pays nothing.
		Assert.Equal ("", Play.Run ("click pack1", "frames 5"));
		Assert.Equal (0, Play.Status.GetTotalCoins ());
		Play.Run ("click CloseButton_ShopPopup", "frames 5");
		Assert.Null (GameObject.Find (PopupNames.Shop_Popup.ToString ()));
		// Closing the popup leaves the button reading SHOP while coins are short.
		Assert.Equal ("SHOP", Play.Text ("ContinueText"));

		// a paid pack brings the coins and the popup back; now Continue buys time
		Play.Run ("click ContinuetButton_InGameLevelCompletedPopup", "frames 5");
		// Item 0 pays 500, which closes the popup. Continue then costs 30: 0 + 500 − 30 = 470.
		Unibiller.CompletePurchase (Unibiller.AllPurchasableItems [0]);
		Play.Run ("frames 5");
		Assert.Null (GameObject.Find (PopupNames.Shop_Popup.ToString ()));
		Assert.Equal ("CONTINUE", Play.Text ("ContinueText"));
		Play.Run ("click ContinuetButton_InGameLevelCompletedPopup", "frames 30");
		Assert.Equal (470, Play.Status.GetTotalCoins ());
		Assert.Null (GameObject.Find (PopupNames.LevelFailedContinue_Popup.ToString ()));
	}
}

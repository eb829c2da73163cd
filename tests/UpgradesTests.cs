using System.IO;
using UnityEngine;
using Xunit;

// The car preview, upgrades, skins and their tutorials; GameStatus' upgrade and skin rules.
public class UpgradesTests
{
	// from the start to the car preview, on vehicle 0
	static void OpenUpgrades1 (string prefs = null)
	{
		Play.Start (prefs);
		Play.Run ("frames 900", "click PlayButton_TitleScreen", "frames 120");
		Assert.NotNull (GameObject.Find ("Upgrades1(Clone)"));
	}

	// on to the upgrades, with the new game's first visit tutorials or without them
	static void OpenUpgrades2 (bool tutorials, string prefs = null)
	{
		OpenUpgrades1 (prefs);
		if (!tutorials)
			Upgrades2View.showUpgradesTutorial = Upgrades2View.showSkinsTutorial = false;
		Play.Run ("click NextButton_Upgrades1", "frames 120");
		Assert.NotNull (GameObject.Find ("Upgrades2(Clone)"));
	}

	static string Text (string id)
	{
		return Singleton<GameManager>.Instance.GetTextmanager ().GetText (id);
	}

	static void AssertVehicle (int car)
	{
		Assert.Equal (car, MenuCarTransformManager.currentTransform);
		for (int i = 0; i < 4; i++) {
			Assert.Equal (i == car, GameObject.Find ("Cover_" + (CarTransforms)i) != null);
			Assert.Equal (i == car, GameObject.Find ("MenuCar/" + (CarTransforms)i) != null);
		}
		Assert.Equal (Text ((CarTransforms)car + "_id"), Play.Text ("TruckNameText"));
	}

	[Fact]
	public void CarPreviewPicksTheVehicleAndLeaves ()
	{
		OpenUpgrades1 ();
		Assert.Equal (Text ("nameCarPreview_id"), Play.Text ("PathText"));
		AssertVehicle (0);
		Play.Run ("click PreviousTruckButton", "frames 70");
		AssertVehicle (3);
		Play.Run ("click NextTruckButton", "frames 70");
		AssertVehicle (0);
		// clicks wait for the car's transform to end
		Play.Run ("click Truck_2", "click Truck_1", "frames 70");
		AssertVehicle (2);
		Play.Run ("click Truck_1", "frames 70");
		AssertVehicle (1);
		Play.Run ("click BackButton_Menu", "frames 120");
		Assert.Null (GameObject.Find ("Upgrades1(Clone)"));
		Assert.NotNull (GameObject.Find ("PlayButton_TitleScreen"));
	}

	[Fact]
	public void ABoughtUpgradeCostsItsPriceAndStaysOwnedTooFewCoinsOrCancelChangeNothing ()
	{
		string prefs = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		OpenUpgrades2 (false, prefs);
		Assert.Equal (Text ("nameUpgrades_id"), Play.Text ("PathText"));
		Play.Status.savedProperties.coinsGlobal = 420;
		Play.Run ("click Upgrade_2/Color_0", "frames 70");
		Assert.Equal ("400", Play.Text ("PriceNumberText"));
		Assert.Equal (Text ("buy_id"), Play.Text ("BuyButtonText"));
		Assert.NotNull (GameObject.Find ("MenuCar/Truck/Upgrade_2"));
		Play.Run ("click BuyButton_BG", "frames 70");
		Assert.Null (GameObject.Find ("Upgrades2_Preview(Clone)"));
		Assert.Equal ("20", Play.Text ("CoinsText"));
		Assert.Equal ("", Play.Text ("Upgrade_2/Color_0"));

		// too few coins: the buy button is greyed and takes no click
		Play.Run ("click Upgrade_2/Color_1", "frames 70", "click BuyButton_BG", "frames 70");
		Assert.Equal (Text ("buy_id_no_money"), Play.Text ("BuyButtonText"));
		Assert.Equal (20, Play.Status.GetTotalCoins ());
		// cancel: the old look comes back (Back does the same with a panel open)
		Play.Run ("click CancelButton_Upgrades2", "frames 70");
		Assert.Null (GameObject.Find ("Upgrades2_Preview(Clone)"));
		Assert.Equal (Color.red, GameObject.Find ("MenuCar/Truck/Upgrade_2").renderer.material.color);
		Play.Run ("click Upgrade_0/Color_1", "frames 70", "click BackButton_Menu", "frames 70");
		Assert.Null (GameObject.Find ("Upgrades2_Preview(Clone)"));
		Assert.NotNull (GameObject.Find ("MenuCar/Truck/Upgrade_2"));
		Assert.Equal (20, Play.Status.GetTotalCoins ());
		Play.Run ("click BackButton_Menu", "frames 120");
		Assert.NotNull (GameObject.Find ("Upgrades1(Clone)"));

		Play.Start (prefs);
		Play.Run ("frames 900");
		Assert.Equal (2, Play.Status.GetCarUpgrade (0).currentUpgrade);
		Assert.Equal (0, Play.Status.getUpgradePrice (0, 2, 0));
		Assert.NotNull (GameObject.Find ("MenuCar/Truck/Upgrade_2"));
	}

	[Fact]
	public void SkinsPreviewApplyOwnedOnesAndSellTheOthers ()
	{
		string prefs = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		OpenUpgrades2 (false, prefs);
		Play.Status.savedProperties.coinsGlobal = 160;
		Play.Run ("click SkinsButton_Upgrades2", "frames 70");
		Assert.Equal ("150", Play.Text ("Skin_2/SkinPriceText"));
		Assert.Equal ("", Play.Text ("Skin_1/SkinPriceText"));
		Play.Run ("click Skin_3", "frames 70");
		Assert.NotNull (GameObject.Find ("MenuCar/Truck/Skin_3"));
		Assert.Equal ("200", Play.Text ("PriceNumberText"));
		// another priced skin refreshes the open panel
		Play.Run ("click Skin_2", "frames 5");
		Assert.Equal ("150", Play.Text ("PriceNumberText"));
		Play.Run ("click BuyButton_BG", "frames 70");
		Assert.Null (GameObject.Find ("Upgrades2_Preview(Clone)"));
		Assert.Equal (10, Play.Status.GetTotalCoins ());
		Assert.Equal (2, Play.Status.GetCurrentSkin ());
		Assert.Equal ("", Play.Text ("Skin_2/SkinPriceText"));
		// an owned skin goes on at once
		Play.Run ("click Skin_1", "frames 5");
		Assert.Null (GameObject.Find ("Upgrades2_Preview(Clone)"));
		Assert.Equal (1, Play.Status.GetCurrentSkin ());
		Assert.NotNull (GameObject.Find ("MenuCar/Truck/Skin_1"));
		Assert.Equal (10, Play.Status.GetTotalCoins ());
		Play.Run ("click UpgradesButton_Upgrades2", "frames 70");
		Assert.Null (GameObject.Find ("Skins(Clone)"));
		Play.Run ("click NextButton_Upgrades2", "frames 120");
		Assert.Null (GameObject.Find ("Upgrades2(Clone)"));
		Assert.NotNull (GameObject.Find ("LevelSelect(Clone)"));

		// the bought skin and the coins paid are kept after a restart
		Play.Start (prefs);
		Play.Run ("frames 900");
		Assert.Equal (10, Play.Status.GetTotalCoins ());
		Assert.Equal (0, Play.Status.GetAvailableSkins () [2]);
	}

	[Fact]
	public void TheFirstVisitsTutorialsTypeTheirTextAndGiveTheClicksBack ()
	{
		OpenUpgrades2 (true);
		Play.Run ("frames 200");
		Assert.NotNull (GameObject.Find ("FreeUpgrade_Popup"));
		Play.Run ("frames 200");
		Assert.Equal (Text ("upgradeTutorial_id"), Play.Text ("StoryText"));
		// the tutorial moved on to vehicle 1, whose first upgrade is free
		AssertVehicle (1);
		Play.Run ("click Upgrade_1/Color_0", "frames 70");
		Assert.Null (GameObject.Find ("Upgrades2_Preview(Clone)"));
		Play.Run ("click CloseButton_StoryPopup", "frames 2", "click Upgrade_1/Color_0", "frames 70");
		Assert.Null (GameObject.Find ("FreeUpgrade_Popup"));
		Assert.False (Upgrades2View.showUpgradesTutorial);
		Assert.Equal (Text ("free_id"), Play.Text ("PriceNumberText"));
		Assert.NotNull (GameObject.Find ("ArrowHolder_Menus(Clone)"));
		int coins = Play.Status.GetTotalCoins ();
		Play.Run ("click BuyButton_BG", "frames 70");
		Assert.Null (GameObject.Find ("ArrowHolder_Menus(Clone)"));
		Assert.Equal (coins, Play.Status.GetTotalCoins ());
		Assert.Equal (0, Play.Status.getUpgradePrice (1, 1, 0));
		// a truck button shows that vehicle's prices
		Assert.Equal ("300", Play.Text ("Upgrade_1/Color_1"));
		Play.Run ("click Truck_0", "frames 70");
		AssertVehicle (0);
		Assert.Equal ("250", Play.Text ("Upgrade_1/Color_1"));

		// the skins' first opening shows their tutorial, after the other one
		Play.Run ("click SkinsButton_Upgrades2", "frames 300");
		Assert.Equal (Text ("skinsTutorial_id"), Play.Text ("StoryText"));
		Play.Run ("click CloseButton_StoryPopup", "frames 2", "click Skin_2", "frames 70");
		Assert.Null (GameObject.Find ("FreeSkin_Popup"));
		Assert.NotNull (GameObject.Find ("Upgrades2_Preview(Clone)"));
		// neither shows again in this run
		Play.Run ("click CancelButton_Upgrades2", "frames 70", "click BackButton_Menu", "frames 120");
		Play.Run ("click NextButton_Upgrades1", "frames 300", "click SkinsButton_Upgrades2", "frames 300");
		Assert.Null (GameObject.Find ("FreeUpgrade_Popup"));
		Assert.Null (GameObject.Find ("FreeSkin_Popup"));
	}

	[Fact]
	public void CarUpgradeRulesTakeTheHighestOwnedAndSkinsTakeNoFreeMarker ()
	{
		Play.Start ();
		Play.Run ("frames 2");
		GameStatus status = Play.Status;
		// a new game: upgrade 0 colour 0 owned, upgrade 1 colour 0 free (not owned)
		Assert.Equal (-1, status.getUpgradePrice (0, 1, 0));
		CarUpgrade upgrade = status.GetCarUpgrade (0);
		Assert.Equal (0, upgrade.currentUpgrade);
		Assert.Equal (0, upgrade.currentColor);
		// the highest owned upgrade wins, then its highest owned colour
		status.SetCarUpgrade (0, 1, 2);
		status.SetCarUpgrade (0, 1, 0);
		status.SetCarUpgrade (3, 2, 1);
		upgrade = status.GetCarUpgrade (0);
		Assert.Equal (1, upgrade.currentUpgrade);
		Assert.Equal (2, upgrade.currentColor);
		Assert.Equal (2, status.GetCarUpgrade (3).currentUpgrade);
		Assert.Equal (0, status.GetCarUpgrade (2).currentUpgrade);
		// SetCarUpgrade saves at once
		Assert.Equal (0, new SaveManager ().Load ().carUpgrades [0] [1] [2]);

		// no skin is "free" (-1): buying one would add a coin
		Assert.All (status.GetAvailableSkins (), price => Assert.True (price >= 0));
		status.SetCurrentSkin (4);
		Assert.Equal (4, status.GetCurrentSkin ());
		Assert.Equal (4, status.GetCarUpgrade (1).currentSkin);
		Assert.Equal (new[] { 0, 0, 150, 200, 0, 500 }, status.GetAvailableSkins ());
	}
}

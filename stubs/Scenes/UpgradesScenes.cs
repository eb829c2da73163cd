// Stand-in for the engine's upgrades prefabs: the car preview and upgrades menus, the purchase
// panel, the skins panel, the free-upgrade and free-skin tutorial popups and the menus' arrow.
using UnityEngine;

public static class UpgradesScenes
{
	public static void Register ()
	{
		Host.RegisterPrefab ("MenuInterfaces/" + MenuInterfaces.Upgrades1, BuildUpgrades1);
		Host.RegisterPrefab ("MenuInterfaces/" + MenuInterfaces.Upgrades2, BuildUpgrades2);
		Host.RegisterPrefab ("MenuInterfaces/" + MenuInterfaces.Upgrades2_Preview, BuildPreview);
		Host.RegisterPrefab ("MenuInterfaces/" + MenuInterfaces.Skins, BuildSkins);
		Host.RegisterPrefab ("Arrow/ArrowHolder_Menus", root => { });
		Host.RegisterPrefab ("Popups/" + PopupNames.FreeUpgrade_Popup, root => root.AddComponent<FreeUpgradePopup> ().storyText = StoryText (root));
		Host.RegisterPrefab ("Popups/" + PopupNames.FreeSkin_Popup, root => root.AddComponent<FreeSkinPopup> ().storyText = StoryText (root));
	}

	// what both upgrades screens have: the vehicle buttons, Back and a cover per vehicle
	static GameObject[] VehiclePicker (GameObject root)
	{
		for (int i = 0; i < 4; i++)
			SceneStandIns.Button (root, Upgrades1View.truckButton + i);
		SceneStandIns.Button (root, AllButtons.NextTruckButton.ToString ());
		SceneStandIns.Button (root, AllButtons.PreviousTruckButton.ToString ());
		SceneStandIns.Button (root, AllButtons.BackButton_Menu.ToString ());
		GameObject[] covers = new GameObject[4];
		for (int i = 0; i < covers.Length; i++)
			covers [i] = SceneStandIns.Child (root, "Cover_" + (CarTransforms)i);
		return covers;
	}

	static void BuildUpgrades1 (GameObject root)
	{
		root.tag = TextIds.nameCarPreview_id.ToString ();
		SceneStandIns.Button (root, AllButtons.NextButton_Upgrades1.ToString ());
		root.AddComponent<Upgrades1Controller> ().coverGo = VehiclePicker (root);
	}

	// the menu panel "Upgrades2_Menu(Clone)" holds the upgrade buttons: groups Upgrade_<upgrade>
	// of buttons Color_<colour> that show their price
	static void BuildUpgrades2 (GameObject root)
	{
		root.tag = TextIds.nameUpgrades_id.ToString ();
		SceneStandIns.Animator (root, "ChangeCarTrigger", "Skins", "ReturnCarTrigger", "Upgrades");
		SceneStandIns.Button (root, AllButtons.SkinsButton_Upgrades2.ToString ());
		SceneStandIns.Button (root, AllButtons.UpgradesButton_Upgrades2.ToString ());
		SceneStandIns.Button (root, AllButtons.ShopButton_Upgrades2.ToString ());
		SceneStandIns.Button (root, AllButtons.NextButton_Upgrades2.ToString ());
		GameObject menu = SceneStandIns.Child (root, "Upgrades2_Menu(Clone)");
		SceneStandIns.Animator (menu, "ReverseAnimation", "Out", "StartAnimation", "In");
		GameObject upgrades = SceneStandIns.Child (menu, "PrefabUpgrades");
		SceneStandIns.Child (upgrades, "Select1");
		SceneStandIns.Child (upgrades, "Select2");
		for (int upgrade = 0; upgrade < 3; upgrade++) {
			GameObject group = SceneStandIns.Child (upgrades, "Upgrade_" + upgrade);
			for (int colour = 0; colour < 3; colour++)
				SceneStandIns.Button (group, Upgrades2View.colorButton + colour).AddComponent<TextMesh> ();
		}
		root.AddComponent<Upgrades2Controller> ().coverGo = VehiclePicker (root);
	}

	// the purchase panel; UpgradesConfirmation finds its parts by name
	static void BuildPreview (GameObject root)
	{
		SceneStandIns.Animator (root, "ReverseAnimation", "Out");
		SceneStandIns.Text (root, "UpgradeTitleText");
		SceneStandIns.Text (root, "PriceNumberText");
		SceneStandIns.Child (root, "PlaceArrowHere");
		GameObject buy = SceneStandIns.Button (root, AllButtons.BuyButton_BG.ToString ());
		SceneStandIns.Text (buy, "BuyButtonText");
		SceneStandIns.Button (root, AllButtons.CancelButton_Upgrades2.ToString ());
	}

	static void BuildSkins (GameObject root)
	{
		SceneStandIns.Animator (root, "ReverseAnimation", "Out");
		SkinsPrefabManager skins = root.AddComponent<SkinsPrefabManager> ();
		skins.skinButtons = new GameObject[6];
		skins.priceTexts = new TextMesh[6];
		for (int i = 0; i < skins.skinButtons.Length; i++) {
			skins.skinButtons [i] = SceneStandIns.Button (root, Upgrades2View.skinButton + i);
			skins.priceTexts [i] = SceneStandIns.Text (skins.skinButtons [i], "SkinPriceText");
		}
		skins.select = SceneStandIns.Child (root, "Select");
	}

	// the tutorial text, typed out
	static TextMesh StoryText (GameObject root)
	{
		SceneStandIns.Button (root, AllButtons.CloseButton_StoryPopup.ToString ());
		TextMesh text = SceneStandIns.Text (root, "StoryText");
		text.gameObject.AddComponent<RetroPrinterScriptBasic> ();
		return text;
	}
}

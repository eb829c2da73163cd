using UnityEngine;

/// <summary>
/// Upgrades and skins screen: routes its buttons, the skins panel's buttons and the confirmation
/// panel's buttons to Upgrades2Controller, and shows a tutorial popup on the first visit.
/// Clicks are turned off before buy, cancel and skin clicks; the controller turns them back on.
/// </summary>
public class Upgrades2View : GenericMenuInterfaceView
{
	// Each is shown once per session; showing it clears its flag.
	public static bool showUpgradesTutorial = true;
	public static bool showSkinsTutorial = true;

	// Upgrade buttons are named "Color_<colour>" under a parent "Upgrade_<upgrade>"; skin buttons "Skin_<skin>".
	public const string colorButton = "Color_";
	public const string skinButton = "Skin_";

	private Upgrades2Controller upgrades2Controller;
	// Read when the controller adds this view, before its Start clears the flag.
	private bool openedOnSkins = Upgrades2Controller.showSkinsPrefab;
	private bool tutorialStarted;
	// The upgrade buttons stay in the scene behind the skins panel, so their clicks are dropped then.
	private bool skinsShown;

	public override void Start()
	{
		base.Start();
		upgrades2Controller = GetComponent<Upgrades2Controller>();
		skinsShown = openedOnSkins;
	}

	public override void EnableGenericInterfaceView()
	{
		base.EnableGenericInterfaceView();
		if (tutorialStarted)
		{
			return;
		}
		if (upgrades2Controller == null)
		{
			upgrades2Controller = GetComponent<Upgrades2Controller>();
		}
		if (openedOnSkins && showSkinsTutorial)
		{
			tutorialStarted = true;
			upgrades2Controller.ShowSkinTutorial();
		}
		else if (showUpgradesTutorial)
		{
			tutorialStarted = true;
			upgrades2Controller.ShowUpgradeTutorial();
		}
	}

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);

		if (button.name.StartsWith(Upgrades1View.truckButton))
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			upgrades2Controller.TruckButtonClicked(button.name);
		}

		if (button.name == AllButtons.NextTruckButton.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			upgrades2Controller.ChangeTruck(1);
		}

		if (button.name == AllButtons.PreviousTruckButton.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			upgrades2Controller.ChangeTruck(-1);
		}

		if (button.name.StartsWith(colorButton) && !skinsShown)
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			upgrades2Controller.UpgradeTruck(button.name, button.transform.parent.name);
		}

		if (button.name.StartsWith(skinButton))
		{
			int skin;
			if (int.TryParse(button.name.Split('_')[1], out skin))
			{
				Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
				DisableGenericInterfaceClicks();
				upgrades2Controller.SetSkin(skin);
			}
		}

		// The buy button keeps this name whether or not the coins are enough; when they are not,
		// UpgradesConfirmation turns its collider off.
		if (button.name == AllButtons.BuyButton_BG.ToString() && upgrades2Controller.buyConfirmation)
		{
			DisableGenericInterfaceClicks();
			upgrades2Controller.BuyUpgrade();
		}

		if (button.name == AllButtons.CancelButton_Upgrades2.ToString() && upgrades2Controller.buyConfirmation)
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Back);
			DisableGenericInterfaceClicks();
			upgrades2Controller.CancelUpgrade();
		}

		// The panels do not change while a purchase is being confirmed.
		if (button.name == AllButtons.SkinsButton_Upgrades2.ToString() && !upgrades2Controller.buyConfirmation)
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			skinsShown = true;
			upgrades2Controller.ShowSkins();
			if (showSkinsTutorial)
			{
				tutorialStarted = true;
				upgrades2Controller.ShowSkinTutorial();
			}
		}

		if (button.name == AllButtons.UpgradesButton_Upgrades2.ToString() && !upgrades2Controller.buyConfirmation)
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			skinsShown = false;
			upgrades2Controller.ShowUpgrades();
		}

		if (button.name == AllButtons.BackButton_Menu.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Back);
			// With a panel open, Back cancels the purchase and the controller turns clicks back on.
			DisableGenericInterfaceClicks();
			upgrades2Controller.BackButtonPressed();
		}

		if (button.name == AllButtons.ShopButton_Upgrades2.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			upgrades2Controller.ShopButtonPressed();
		}

		if (button.name == AllButtons.NextButton_Upgrades2.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			upgrades2Controller.NextButtonPressed();
		}
	}
}

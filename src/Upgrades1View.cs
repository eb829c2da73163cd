using UnityEngine;

/// <summary>
/// Car preview screen: picks the vehicle shown on the menu car and leaves to the title or to the
/// upgrades. Clicks stay off while the car transforms; Upgrades1Controller turns them back on.
/// </summary>
public class Upgrades1View : GenericMenuInterfaceView
{
	// Truck buttons are named "Truck_<vehicle index>"; the controller reads the index after '_'.
	public const string truckButton = "Truck_";
	private Upgrades1Controller upgrades1Controller;

	public override void Start()
	{
		base.Start();
		upgrades1Controller = GetComponent<Upgrades1Controller>();
	}

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);

		if (button.name.StartsWith(truckButton))
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			DisableGenericInterfaceClicks();
			upgrades1Controller.TruckButtonClicked(button.name);
		}

		if (button.name == AllButtons.NextTruckButton.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			DisableGenericInterfaceClicks();
			upgrades1Controller.ChangeTruck(1);
		}

		if (button.name == AllButtons.PreviousTruckButton.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			DisableGenericInterfaceClicks();
			upgrades1Controller.ChangeTruck(-1);
		}

		if (button.name == AllButtons.BackButton_Menu.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Back);
			menuController.LoadMenu(MenuInterfaces.TitleScreen, this.gameObject, 1.0f);
			DisableGenericInterfaceView();
		}

		if (button.name == AllButtons.NextButton_Upgrades1.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			menuController.LoadMenu(MenuInterfaces.Upgrades2, this.gameObject, 1.0f);
			DisableGenericInterfaceView();
		}
	}
}

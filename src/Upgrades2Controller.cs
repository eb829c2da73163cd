/*
 * Drives the vehicle upgrades and skins screen. Choosing an upgrade or skin previews it on the
 * menu vehicle and opens a buy-confirmation panel. The player then either pays coins and keeps the
 * choice or gets the previous look back. Most steps wait on something: handlers subscribe to
 * TransformController car-animation events and unsubscribe themselves when they run, and
 * one-second Invoke delays let panel animations finish. Whether buyConfirmation and skinsPrefab
 * are set tells which mode is active, while oldUpgrade, oldColor and oldSkin hold the look to
 * restore on cancel.
 */
using UnityEngine;

public class Upgrades2Controller : GenericMenuInterfaceController
{
	#region Editor Specific Variables
	/// <summary>
	/// Static, so it can be set before this screen starts; Start then opens straight on the skins
	/// view and resets it so it applies only once.
	/// </summary>
	public static bool showSkinsPrefab = false;
	/// <summary>
	/// One cover object per vehicle index; ActivateCover turns on only the one matching
	/// MenuCarTransformManager.currentTransform.
	/// </summary>
	public GameObject[] coverGo;
	#endregion
	
	#region Private variables
	/// <summary>
	/// Selection being previewed: upgrade slot and colour are parsed from button names in
	/// UpgradeTruck, and the skin is set in SetSkin.
	/// </summary>
	internal int currentUpgrade, currentColor, currentSkin;
	/// <summary>
	/// Stored look of the current vehicle, captured before a preview and used by the cancel paths
	/// to restore it.
	/// </summary>
	private int oldSkin, oldUpgrade, oldColor;
	private ITweenAnimation tween;
	private bool firstAnimation = false;
	private UpgradesPrefabManager upgradesPrefabManager = null;
	private SkinsPrefabManager skinesPrefabManager;
	/// <summary>
	/// Non-null while a confirmation panel exists; SetSkin, BackButtonPressed, ShopButtonPressed,
	/// ChangeTruck and TruckButtonClicked branch on it.
	/// </summary>
	public GameObject buyConfirmation = null;
	//Menu car texts
	private CarUpgrade carUpgradeForPrice;
	//Request wheel material update
	bool requestUpdateWheel;
	#endregion
	
	GameObject skinsPrefab;
	GameStatus gameStatus;
	/// <summary>
	/// Price shown in the open panel; in the upgrade path -1 means free.
	/// </summary>
	private int upgradePrice;
	#region Enter - exit
	public override void Start()
	{
		base.Start();
		this.gameObject.AddComponent<Upgrades2View>();
		ActivateCover();
		upgradesPrefabManager = GameObject.Find("PrefabUpgrades").AddComponent<UpgradesPrefabManager>();
		Singleton<GameManager>.Instance.GetSoundManager().AddLoopSound(SoundNames.U2_Music, true, true);
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		carUpgradeForPrice = gameStatus.GetCarUpgrade(MenuCarTransformManager.currentTransform);
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().ChangeInterfaceName(TextIds.nameUpgrades_id);
		// When opened for skins, the upgrade panel is hidden and the skins view loads instead.
		if(showSkinsPrefab)
		{
			showSkinsPrefab = false;
			upgradesPrefabManager.gameObject.SetActive(false);
			ShowSkins();
		}
	}

	#endregion
	#region Upgrades with buy confirmation

	//Header manager sends here the upgrades to show from touch to touch   
	public void UpgradeTruck(string name, string parentName)
	{
		Debug.Log("Name "+name+"parent name"+parentName);
		requestUpdateWheel = true;
		// Both names must contain an underscore, or indexing [1] throws. The text after the first
		// underscore is the number, e.g. parentName "X_2" and name "Y_3" give upgrade slot 2 and
		// colour 3. A non-numeric part makes TryParse yield 0.
		int.TryParse(parentName.Split('_')[1], out currentUpgrade);
		if (currentUpgrade == -1)
		{
			Debug.LogError("Redenumeste butonul de currentUpgrade");
		}
		// Slot 1 highlights the first selector; any other slot highlights the second.
		if(currentUpgrade==1)
		{
			upgradesPrefabManager.ActivateSelect1();
		}
		else
		{
			upgradesPrefabManager.ActivateSelect2();
		}
		int.TryParse(name.Split('_')[1], out currentColor);
		if (currentColor == -1)
		{
			Debug.LogError("Redenumeste butonul de currentColor");
		}
		// Save the vehicle's stored upgrade, colour and skin so a cancel can restore them after
		// the preview.
		oldUpgrade = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentUpgrade;
		oldColor = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentColor;
		oldSkin = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentSkin;
		print("CurrentCar "+MenuCarTransformManager.currentTransform +" currentUpgrade  " + currentUpgrade+" old "+ oldUpgrade+ " currentColour " +currentColor +" old "+ oldColor);
		// PerformUpgrade runs when the vehicle's reverse animation ends and then unsubscribes
		// itself. It applies the previewed upgrade to the menu model.
		TransformController.onCarAnimationReverseComplete += PerformUpgrade;
		Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
		if (Singleton<MenuController>.Instance.upgradesMenu)
		{
			Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("ReverseAnimation");
		}
		// Upgrade buttons stay inactive while the confirmation panel is built one second later.
		upgradesPrefabManager.DisableColliders();
		Invoke("InstantiateUpgradePrefab",1);

	}

	void PerformUpgrade(int currentTransform, int oldTransform)
	{
		TransformController.onCarAnimationReverseComplete -= PerformUpgrade;
		// A skin of -1 keeps the current skin while the previewed upgrade and colour are shown.
		Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false,MenuCarTransformManager.currentTransform, currentUpgrade, currentColor, -1);

		// The wheel refresh happens only while a request is pending, and clearing the flag makes
		// one request give one refresh.
		if(requestUpdateWheel)
		{
			requestUpdateWheel = false;
			WheelComponentMenu.TriggerUpdateWheelEvent();
		}
	}
	
	void InstantiateUpgradePrefab()
	{
		buyConfirmation = Instantiate(Resources.Load("MenuInterfaces/" + MenuInterfaces.Upgrades2_Preview)) as GameObject;
		upgradePrice = gameStatus.getUpgradePrice(MenuCarTransformManager.currentTransform, currentUpgrade, currentColor);
		string upgradeName = gameStatus.GetUpgradeText(MenuCarTransformManager.currentTransform, currentUpgrade, currentColor);
		// True tells the panel the player cannot afford it, which shows the no-money text and
		// turns off the buy collider; e.g. price 500 with 300 coins passes true.
		if (upgradePrice > gameStatus.GetTotalCoins())
		{
			buyConfirmation.AddComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(),upgradeName, true);
		}
		else
		{
			buyConfirmation.AddComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(),upgradeName, false);
		}

	}
	
	//triggered by the buy button, will send info to GameStatus Cotroller
	public void BuyUpgrade()
	{
		// The manager is only set once the skins view opens, and Unity reports it as null after
		// skinsPrefab is destroyed, so null means this is an upgrade purchase.
		if(skinesPrefabManager == null)//daca nu sunt vazute upgradarile
		{
			CurrentLevelProperties lastLevel = gameStatus.DetermineLastPlayableLevel();//get last playable level
			buyConfirmation.GetComponent<UpgradesConfirmation>().DestroyArrow();
			Debug.Log("buy upgrades" + currentUpgrade + " " + currentColor);
			Debug.Log((CarTransforms)MenuCarTransformManager.currentTransform+"_Upgrade"+currentUpgrade+"."+currentColor+":"+"Pack"+lastLevel.currentPack+"_World"+lastLevel.currentWorld+"_Level"+lastLevel.currentLevel);
			// Analytics event naming vehicle, upgrade.colour and the last playable pack, world and
			// level, e.g. Truck_Upgrade2.3:Pack1_World2_Level5.
			string designEvent = ((CarTransforms)MenuCarTransformManager.currentTransform+"_Upgrade"+currentUpgrade+"."+currentColor+":"+"Pack"+lastLevel.currentPack+"_World"+lastLevel.currentWorld+"_Level"+lastLevel.currentLevel);
			GA.API.Design.NewEvent(designEvent);
			buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			// BuyDone runs after the panel's one-second reverse animation, writes the upgrade to
			// the game status and destroys the panel.
			Invoke("BuyDone", 1f);
			upgradesPrefabManager.DeactivateSelect(); // dezactiveaza butonul curret upgrade
			// A free upgrade is marked -1 and is charged as 0 coins.
			if(upgradePrice == -1)//plateste ce selecteaza
			{
				upgradePrice = 0;
			}
			// Coins are taken now, before BuyDone stores the upgrade, and the bar is refreshed to
			// show the new total.
			gameStatus.BuyWithCoins(upgradePrice);
			Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();
		}
		else//daca sunt in skin-uri
		{
			// The skin becomes current immediately; SkinBuyDone saves the game status and rebuilds
			// the skins panel after the animation.
			Invoke("SkinBuyDone",1f);
		    buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			Singleton<GameManager>.Instance.GetGameStatus().SetCurrentSkin(currentSkin);
			skinesPrefabManager.ChankeSkinButtonStates(true);
			gameStatus.BuyWithCoins(upgradePrice);
			Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();
		}
	}
	
	//cancel buy from confirmation prefab
	public void CancelUpgrade()
	{
		// In upgrade mode the vehicle replays its transform, and PerformReverseUpgrade then
		// restores oldUpgrade and oldColor. In skins mode SkinBuyCancel restores oldSkin after one
		// second.
		if(skinesPrefabManager == null)//daca nu sunt vazute upgradarile
		{
			requestUpdateWheel = true;
			Debug.Log("Cancel upgrades");
			buyConfirmation.GetComponent<UpgradesConfirmation>().DestroyArrow();
			buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			TransformController.onCarAnimationReverseComplete += PerformReverseUpgrade;
			Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
			Invoke("BuyCancel", 1f);
			upgradesPrefabManager.DeactivateSelect();
		}
		else
		{
			Invoke("SkinBuyCancel",1);
			buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			skinesPrefabManager.ChankeSkinButtonStates(true);
		}
	}
	
	void PerformReverseUpgrade(int currentTransform, int oldTransform)
	{
		TransformController.onCarAnimationReverseComplete -= PerformReverseUpgrade;
		// A skin of -1 leaves the skin alone while the saved upgrade and colour are put back.
		Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false,MenuCarTransformManager.currentTransform, oldUpgrade, oldColor, -1);
		// Rebuild the upgrade panel so its selection matches the restored look.
		upgradesPrefabManager.InitializePrefab(MenuCarTransformManager.currentTransform);
		if(requestUpdateWheel)
		{
			requestUpdateWheel = false;
			WheelComponentMenu.TriggerUpdateWheelEvent();
		}
	}
	
	void BuyDone()     //plateste si activeaza noul upgrade
	{
		// EnableClick also unsubscribes itself from onCarAnimationComplete; its argument is not
		// used.
		EnableClick(0);
		// The upgrade is only written to the game status here; until now it was a preview on the
		// menu model.
		Singleton<GameManager>.Instance.GetGameStatus().SetCarUpgrade(MenuCarTransformManager.currentTransform, currentUpgrade, currentColor);
		upgradesPrefabManager.InitializePrefab(MenuCarTransformManager.currentTransform);
		Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.U2_UpgradeConfirmation, false);
		Destroy(buyConfirmation);
	}
	
	
	void BuyCancel()     //pastreaza upgradul vechi
	{
		EnableClick(0);
		Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
		Destroy(buyConfirmation);
	}
	#endregion
	
	#region Skins with buy confirmation
	public void SetSkin(int skinClicked)
	{
		// The saved look is captured only when no panel is open. Switching skins while a panel is
		// shown therefore keeps the look from before the first preview.
		if(buyConfirmation== null)
		{
			oldUpgrade = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentUpgrade;
			oldColor = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentColor;
			oldSkin = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentSkin;
		}
		currentSkin=skinClicked;
		int[] availableSkins = Singleton<GameManager>.Instance.GetGameStatus().GetAvailableSkins();
		skinesPrefabManager.ChangeCurrentSkin(currentSkin);
		// Preview the clicked skin on the vehicle at once, keeping upgrade and colour (-1).
		Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false,MenuCarTransformManager.currentTransform,-1,-1, currentSkin);

		// A 0 entry in availableSkins means the skin is applied without a purchase. It becomes the
		// stored skin and the saved old skin, and any open panel is cancelled.
		if(availableSkins[currentSkin] ==0)
		{
			oldSkin = currentSkin;
			Singleton<GameManager>.Instance.GetGameStatus().SetCurrentSkin(currentSkin);
			if(buyConfirmation!= null)
			{
				CancelUpgrade();
			}
			else
			{
				Debug.Log("enable interface clicks");
				EnableClick(0);
			}
		}
		else if(buyConfirmation== null)
		{
			// First paid skin: close the upgrades menu, then build the confirmation panel after
			// one second.
			GameObject.Find("Upgrades2_Menu(Clone)").GetComponent<Animator>().SetTrigger("ReverseAnimation");
			Invoke("InstantiateSkinsUpgradePrefab",1);
		}
		else
		{
			// A panel is already open, so it is reused and only its price, name and affordability
			// are updated.
			upgradePrice = gameStatus.GetSkinPrice(currentSkin);
			string skinName = gameStatus.GetSkinName(currentSkin);
			
			if (upgradePrice > gameStatus.GetTotalCoins())
			{
				buyConfirmation.GetComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(),skinName, true);
			}
			else
			{
				buyConfirmation.GetComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(),skinName, false);
			}
			EnableClick(0);
		}
	}
	
	
	
	void InstantiateSkinsUpgradePrefab()
	{
		buyConfirmation = Instantiate(Resources.Load("MenuInterfaces/" + MenuInterfaces.Upgrades2_Preview)) as GameObject;
		// Same affordability rule as for upgrades: the price is compared with total coins.
		upgradePrice = gameStatus.GetSkinPrice(currentSkin);
		string skinName = gameStatus.GetSkinName(currentSkin);
		
		if (upgradePrice > gameStatus.GetTotalCoins())
		{
			buyConfirmation.AddComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(),skinName, true);
		}
		else
		{
			buyConfirmation.AddComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(),skinName, false);
		}
		EnableClick(0);
	}

	void SkinBuyDone()     //plateste si activeaza noul skin
	{
		// Saves before rebuilding the skins panel, which then gets the updated availability list.
		gameStatus.SaveGameStatus();
		EnableClick(0);
		skinesPrefabManager.InitializeSkinsPrefab(currentSkin, Singleton<GameManager>.Instance.GetGameStatus().GetAvailableSkins());
		Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Skins_SkinConfirmation, false);
		Destroy(buyConfirmation);
	}
	void SkinBuyCancel()     //pastreaza skin-ul vechi
	{
		EnableClick(0);
		Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
		// Restore the skins panel selection to the skin saved before the preview.
		skinesPrefabManager.ChangeCurrentSkin(oldSkin);
		// -1 keeps the vehicle's own upgrade and colour: the vehicle may have changed since SetSkin.
		Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false,MenuCarTransformManager.currentTransform,-1,-1,oldSkin);
		Destroy(buyConfirmation);
	}
	#endregion
	
	#region Upgrade skin transition
	public void ShowSkins()
	{
		// Does nothing if the skins view already exists. Clicks stay disabled while the car
		// animation plays, and ActivateSkins re-enables them one second later.
		if(skinsPrefab == null)
		{
			if(correspondingView)
			{
				correspondingView.DisableGenericInterfaceClicks();
			}
			gameObject.GetComponent<Animator>().SetTrigger("ChangeCarTrigger");
			Invoke("ActivateSkins", 1);
		}
	}
	void ActivateSkins()
	{
		correspondingView.EnableGenericInterfaceClicks();
		skinsPrefab = Instantiate(Resources.Load("MenuInterfaces/" + MenuInterfaces.Skins)) as GameObject;
		// Setting skinesPrefabManager here switches BuyUpgrade and CancelUpgrade into skins mode.
		skinesPrefabManager = skinsPrefab .GetComponent<SkinsPrefabManager> ();
	}
	public void ShowUpgrades()
	{
		// Acts only while the skins view exists. After one second ActivateUpgrades shows the
		// upgrade panel again and destroys the skins view.
		if(skinsPrefab!=null)
		{
			correspondingView.DisableGenericInterfaceClicks();
			skinesPrefabManager.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			Invoke("ActivateUpgrades", 1f);
		}
	}
	void ActivateUpgrades()
	{
		correspondingView.EnableGenericInterfaceClicks();
		upgradesPrefabManager.gameObject.SetActive(true);
		gameObject.GetComponent<Animator>().SetTrigger("ReturnCarTrigger");
		Destroy(skinsPrefab);
		
	}
	#endregion
	
	#region Upgrade exit transition
	
	public void BackButtonPressed()
	{
		Debug.Log("BACK"+buyConfirmation);
		// With no panel open, it reverses the open menus and returns to Upgrades1; with a panel
		// open, Back only cancels the pending purchase.
		if(buyConfirmation==null)
		{
			if(Singleton<MenuController>.Instance.upgradesMenu)
			{
				Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			}
			if(skinsPrefab)
			{
				skinsPrefab.GetComponent<Animator>().SetTrigger("ReverseAnimation");
				// Destroy is delayed one second so the reverse animation can play.
				Destroy(skinsPrefab, 1f);
			}
			correspondingView.DisableGenericInterfaceView();
			menuController.LoadMenu(MenuInterfaces.Upgrades1, this.gameObject, 1);
		}
		else
		{
			CancelUpgrade();
		}

	}
	
	public void ShopButtonPressed()
	{
		correspondingView.DisableGenericInterfaceView();
		if(skinsPrefab)
		{
			Debug.Log("skins prefab");
			skinsPrefab.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			Destroy(skinsPrefab, 1f);
		}
		if(buyConfirmation)
		{
			Debug.Log("buy confirmation");
			buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
			Destroy(buyConfirmation, 1f);
			
			// skinsPrefab still tests true here, because its Destroy is delayed by one second.
			if(skinsPrefab) //daca sunt in upgradaruri de skin-uri
			{
				skinesPrefabManager.ChangeCurrentSkin(oldSkin);
				Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false,MenuCarTransformManager.currentTransform,-1,-1,oldSkin);
				menuController.LoadMenu(MenuInterfaces.Shop, this.gameObject, 1);
			}
			else
			{
				requestUpdateWheel = true;
				// In upgrade mode the shop loads only after the vehicle's reverse animation, once
				// LoadShopFromBuyMenu has restored the old upgrade and colour.
				TransformController.onCarAnimationReverseComplete += LoadShopFromBuyMenu;
				Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
			}
		}
		else
		{
			menuController.LoadMenu(MenuInterfaces.Shop, this.gameObject, 1);
		}
	}
	
	void LoadShopFromBuyMenu(int currentTransform, int oldTransform)
	{
		TransformController.onCarAnimationReverseComplete -= LoadShopFromBuyMenu;
		Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false, MenuCarTransformManager.currentTransform, oldUpgrade, oldColor, -1);
		if(requestUpdateWheel)
		{
			requestUpdateWheel = false;
			WheelComponentMenu.TriggerUpdateWheelEvent();
		}
		menuController.LoadMenu(MenuInterfaces.Shop, this.gameObject, 1);
	}
	
	public void NextButtonPressed()
	{
		if(Singleton<MenuController>.Instance.upgradesMenu)
		{
			Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("ReverseAnimation");
		}
		if(skinsPrefab)
		{
			skinsPrefab.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			Destroy(skinsPrefab, 1f);
		}
		// Next always switches the menu vehicle to the Truck before opening level select.
		Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform((int)CarTransforms.Truck, false);
		menuController.LoadMenu(MenuInterfaces.LevelSelect, this.gameObject,1);
		correspondingView.DisableGenericInterfaceView();
	}
	#endregion
	#region Button actions
	public void ChangeTruck(int direction)
	{
		// Switching vehicle is blocked while an upgrade panel is open, but allowed in skins mode.
		if(buyConfirmation && !skinsPrefab) return;
		correspondingView.DisableGenericInterfaceClicks();
		// The index wraps: past Helicopter it goes to 0 and below 0 to Helicopter, e.g. Helicopter
		// plus 1 gives 0.
		MenuCarTransformManager.currentTransform += direction;
		if (MenuCarTransformManager.currentTransform > (int)CarTransforms.Helicopter)
		{
			MenuCarTransformManager.currentTransform = 0;
		}

		if (MenuCarTransformManager.currentTransform < 0)
		{
			MenuCarTransformManager.currentTransform = (int)CarTransforms.Helicopter;
		}

		Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
		// ReturnUpgradesPanel rebuilds the panel for the new vehicle after its reverse animation,
		// and EnableClick restores clicks when the animation completes; both unsubscribe
		// themselves.
		TransformController.onCarAnimationReverseComplete += ReturnUpgradesPanel;
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();
		ActivateCover();
		TransformController.onCarAnimationComplete += EnableClick;
	}

	void EnableClick(int currentTransform)
	{
		TransformController.onCarAnimationComplete -= EnableClick;
		correspondingView.EnableGenericInterfaceClicks();
	}
	
	void ReturnUpgradesPanel(int currentTransform, int oldTransform)
	{
		TransformController.onCarAnimationReverseComplete -= ReturnUpgradesPanel;
		upgradesPrefabManager.InitializePrefab(MenuCarTransformManager.currentTransform);
	}
	
	public void TruckButtonClicked(string name)
	{
		if(buyConfirmation && !skinsPrefab) return;
		int currentCar = -1;
		// The vehicle index is the text after the first underscore of the button name.
		int.TryParse(name.Split('_')[1], out currentCar);
		if(currentCar == -1)
		{
			Debug.LogError("Redenumeste butonul de currentCar");
		}
		correspondingView.DisableGenericInterfaceClicks();
		MenuCarTransformManager.currentTransform = currentCar;
		Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
		ActivateCover();
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();
		TransformController.onCarAnimationReverseComplete += ReturnUpgradesPanel;
		TransformController.onCarAnimationComplete += EnableClick;
	}

	void ActivateCover()
	{
		// Turns on only the cover whose index equals the current vehicle; if that index is outside
		// the array, all covers are off.
		for(int i = 0; i < coverGo.Length; i++)
		{
			if(i != MenuCarTransformManager.currentTransform)
			{
				coverGo[i].SetActive(false);
			}
			else
			{
				coverGo[i].SetActive(true);
			}
		}
	}
	#endregion
	#region Account details popUp's related

	public void ShowUpgradeTutorial()
	{
		// The flag is cleared first so this tutorial shows once. The view is disabled and the
		// vehicle advances by one, and the popup loads after three seconds.
		Upgrades2View.showUpgradesTutorial = false;
		correspondingView.DisableGenericInterfaceView();
		Invoke("LoadFreeUpdatePopup",3);
		ChangeTruck(1);
	}

	public void ShowSkinTutorial()
	{
		// Cleared first so the skins tutorial shows once; the popup loads after three seconds.
		Upgrades2View.showSkinsTutorial = false;
		correspondingView.DisableGenericInterfaceView();
		Invoke("LoadFreeSkinPopup",3);
	}
	
	void LoadFreeSkinPopup()
	{
		LoadPopup(PopupNames.FreeSkin_Popup.ToString(), this.gameObject);
	}
	
	void LoadFreeUpdatePopup()
	{
		LoadPopup(PopupNames.FreeUpgrade_Popup.ToString(), this.gameObject);	
	}
	
	/// <summary>
	/// Hands the screen back; each tutorial cleared its own flag when it was shown.
	/// </summary>
	public void ReturnFromTutorial()
	{
		correspondingView.EnableGenericInterfaceView();
	}
	#endregion
}

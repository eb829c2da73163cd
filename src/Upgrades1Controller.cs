using UnityEngine;


public class Upgrades1Controller : GenericMenuInterfaceController
{
	internal int currentCar;
	internal int currentUpgrade;
	internal int currentColour;
	
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        gameObject.AddComponent<Upgrades1View>();
		
		GameManager.Instance.GetSoundManager().AddLoopSound(SoundNames.U1_Music, true, true);
		ActivateCover();
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().ChangeInterfaceName(TextIds.nameCarPreview_id, false);

        // The title music loop is added after the upgrades music, so both are requested at Start.
        GameManager.Instance.GetSoundManager().AddLoopSound(SoundNames.TS_Music, true, true);
    }

    private GameObject upgradesPrefab;
	public GameObject[] coverGo;
	private ITweenAnimation tween;
	
	private bool firstAnimation;
	private UpgradesPrefabManager upgradesPrefabManager;
	
	private void ActivateCover()
	{
		for (int i = 0; i < coverGo.Length; i ++)
		{
			if (i != MenuCarTransformManager.currentTransform)
			{
				coverGo[i].SetActive(false);
			}else
			{
				coverGo[i].SetActive(true);
			}
		}
	}
	
    /// <summary>
    /// Makes to move the prefab up.
    /// </summary>
    /// <param name="y">Value to move to y axes.</param>
    public void MakeToMovePrefabUp(float y)
    {
    }

    /// <summary>
    /// Make to move the prefab down
    /// </summary>
    /// <param name="y">Value to move to y axes.</param>
    public void MakeToMovePrefabDown(float y)
    {
    }


	/// <summary>
	/// Handles Truck buttons
	/// </summary>
	public void TruckButtonClicked(string name)
	{
		//animate this prefab up or down 
		
		if (!firstAnimation)
		{
			MakeToMovePrefabDown(100);
			firstAnimation = true;
		}else
		{
			MakeToMovePrefabUp(110);
		}
		
		// The number after the first '_' in the button name picks the car. TryParse sets 0 when it
		// fails, so the -1 check never fires on a parse failure.
		int.TryParse(name.Split('_')[1], out currentCar);
		if (currentCar == -1)
		{
			Debug.LogError("Redenumeste butonul de currentCar");
		}		
		
		MenuCarTransformManager.currentTransform = currentCar;
		Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
	    ActivateCover();
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();

		// EnableClick unsubscribes itself when the animation finishes. Clicking again before then
		// adds a second subscription.
		TransformController.onCarAnimationComplete += EnableClick;
	}

	/// <summary>
	/// This handles  Upgrades Buttons
	/// </summary>
	public void TruckUpgradesCheck(string name, string parentName)
	{
		int.TryParse(parentName.Split('_')[1], out currentUpgrade);
		if (currentUpgrade == -1)
		{
			Debug.LogError("Redenumeste butonul de currentUpgrade");
		}	
		
		int.TryParse(name.Split('_')[1], out currentColour);
		if (currentColour == -1)
		{
			Debug.LogError("Redenumeste butonul de currentCoulur");
		}			
		
		print("CurrentCar " + currentCar + " currentUpgrade  " + currentUpgrade + " currentColour " + currentColour);
	}
		
		
	
	
	
	/// <summary>
	/// Triggers when the upgrades Prefab moves up 
	/// </summary>
	void MakeTransitionUp()
	{
		MakeToMovePrefabDown(100);
	}


	/// <summary>
	/// Triggers when the upgrades Prefab moves down
	/// </summary>
	void MakeTransitionDown()
	{
		Debug.Log("down");
	}

	/// <summary>
	/// Moves to next or previous Truck
	/// </summary>
	public void ChangeTruck(int direction)
	{
		MenuCarTransformManager.currentTransform += direction;
		// Trucks wrap from 0 to 3, which means four transforms. coverGo needs at least that many
		// entries for each truck to get a cover.
		if (MenuCarTransformManager.currentTransform > (int)CarTransforms.Helicopter)
		{
			MenuCarTransformManager.currentTransform = 0;
		}
		
		if (MenuCarTransformManager.currentTransform < 0)
		{
			MenuCarTransformManager.currentTransform = (int)CarTransforms.Helicopter;
		}
		
		Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
		ActivateCover();
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();
		TransformController.onCarAnimationComplete += EnableClick;
	}
	
	/// <summary>
	/// Runs once after the car animation and then turns clicks back on.
	/// </summary>
	private void EnableClick(int currentTransform)
	{
		TransformController.onCarAnimationComplete -= EnableClick;
		correspondingView.EnableGenericInterfaceClicks();
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the menu scene: opens one menu interface at a time (the one GameManager asks for first)
/// and holds the objects the menus share. Needs an Animator for the intro triggers.
/// </summary>
public class MenuController : Singleton<MenuController>, IMenuController
{
	private const string menuFolder = "MenuInterfaces/";

	public GameObject navigationBar;
	public MenuCarTransformManager menuCarTransformManager;
	public TruckUpgradesCheck truckUpgradesCheck;

	// The Upgrades2 screen's menu panel; null while that screen is not open.
	public GameObject upgradesMenu
	{
		get { return GameObject.Find("Upgrades2_Menu(Clone)"); }
	}

	void Start()
	{
		Singleton<GameManager>.Instance.SetMenuManager(this);
		LoadMenu(Singleton<GameManager>.Instance.GetInterfaceToLoad(), null, 0f);
	}

	public void LoadMenu(MenuInterfaces menu, GameObject oldInterface, float delay)
	{
		StartCoroutine(LoadMenuCorutine(menu, oldInterface, delay));
	}

	IEnumerator LoadMenuCorutine(MenuInterfaces menu, GameObject oldInterface, float delay)
	{
		// The old interface has the delay to play its way out.
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		if (oldInterface)
		{
			Destroy(oldInterface);
		}
		GameObject newInterface = Instantiate(Resources.Load(menuFolder + menu)) as GameObject;
		// Its controller starts and adds the view, then the view starts.
		yield return null;
		yield return null;
		GenericMenuInterfaceController controller = newInterface.GetComponent<GenericMenuInterfaceController>();
		// Level select's EnableViewInterface is the way back from its story and rate popups (it drops
		// them): opening it only wakes its view, which enables itself once the platform is in.
		if (controller is SelectLevelController)
			newInterface.GetComponent<GenericMenuInterfaceView>().EnableGenericInterfaceView();
		else
			controller.EnableViewInterface(gameObject);
		// The interface is loaded within this scene, so it is reported here as a scene load would be.
		Singleton<GameManager>.Instance.GetAssetLoader().TriggerInterfaceWasLoadedEvent(menu.ToString());
	}

	public void StartAnimation(AnimTriggers trigger)
	{
		GetComponent<Animator>().SetTrigger(trigger.ToString());
	}
}

using UnityEngine;

/// <summary>
/// Base controller for a menu screen that owns a view and names itself in the navigation bar.
/// Subclasses must assign correspondingView before EnableViewInterface runs.
/// </summary>
public class GenericMenuInterfaceController : Singleton<GenericMenuInterfaceController>
{

	private const string prefabFolder = "Interfaces/3D/";
	protected IAssetLoader assetLoader;
	protected IInput inputManager;
	protected IMenuController menuController;
	
	protected GenericMenuInterfaceView correspondingView;
	protected string interfaceName;
	
	// Use this for initialization
	public virtual void Start () 
	{
		assetLoader = Singleton <GameManager>.Instance.GetAssetLoader();
		menuController = Singleton<GameManager>.Instance.GetMenuManager();
		
		//set interface name when interface is created
		interfaceName = tag;
	}

	// Called by the view when it is added (controllers add their view in Start).
	public void SetCorrespondingView (GenericMenuInterfaceView view)
	{
		correspondingView = view;
	}

	public void LoadNewScene (string sceneName, bool showLoading, LoadingDirection direction)
	{
		assetLoader.LoadNewScene(sceneName, showLoading, direction);
	}

	public void LoadPopup (string popupName, GameObject parent)
	{
		assetLoader.LoadPopup(popupName, parent);
	}
	
	public virtual void EnableViewInterface (Object parent)
	{
		correspondingView.EnableGenericInterfaceView();
		NavigationBarScript barScript = Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>();
		// The tag is the TextIds name of the screen's title; a tag that names no text leaves the
		// title and only refreshes the bar (coins may have changed, e.g. the daily reward).
		TextIds title;
		if (System.Enum.TryParse(interfaceName, out title))
			barScript.ChangeInterfaceName(title);
		else
			barScript.UpdateInterface();
	}
}

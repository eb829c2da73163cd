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
	
	protected GenericMenuInterfaceView correspondingView;
	protected string interfaceName;
	
	// Use this for initialization
	public virtual void Start () 
	{
		assetLoader = Singleton <GameManager>.Instance.GetAssetLoader();
		
		//set interface name when interface is created
		interfaceName = tag;
	}
	
	public virtual void EnableViewInterface (Object parent)
	{
		correspondingView.EnableGenericInterfaceView();
		NavigationBarScript barScript = Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>();
		barScript.ChangeInterfaceName(interfaceName);
	}
}

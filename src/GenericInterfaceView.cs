using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every interface view. While its clicks are enabled, each button-down the InputManager
/// reports reaches PerformClickActions. A plain view enables itself once its Start has run;
/// menu views and popups change that (see GenericMenuInterfaceView, GenericPopup).
/// </summary>
public class GenericInterfaceView : MonoBehaviour
{
	protected IInput inputManager;
	protected ILoader loader;
	// Opens the scenes and popups this view asks for.
	protected ILoader correspondingController;
	protected bool viewIsEnabled;
	protected bool clicksEnebled;

	// Taken when the view is added, so a controller may enable it before its Start.
	protected virtual void Awake()
	{
		inputManager = Singleton<GameManager>.Instance.GetInputManager();
		loader = Singleton<GameManager>.Instance.GetAssetLoader();
		correspondingController = loader;
	}

	public virtual void Start()
	{
		loader.onInterfaceWasLoaded += AllWasLoaded;
		StartCoroutine(WaitForStart());
	}

	// Resumes on the next frame, when the subclass's Start has finished.
	private IEnumerator WaitForStart()
	{
		yield return null;
		ViewStarted();
	}

	protected virtual void ViewStarted()
	{
		EnableGenericInterfaceView();
	}

	public virtual void Update()
	{
	}

	//Executed when the loader reports a loaded interface
	public virtual void AllWasLoaded(string currentInterface)
	{
		loader.onInterfaceWasLoaded -= AllWasLoaded;
	}

	public virtual void EnableGenericInterfaceView()
	{
		viewIsEnabled = true;
		EnableGenericInterfaceClicks();
	}

	public virtual void DisableGenericInterfaceView()
	{
		DisableGenericInterfaceClicks();
		viewIsEnabled = false;
	}

	public virtual void EnableGenericInterfaceClicks()
	{
		if (!clicksEnebled)
		{
			clicksEnebled = true;
			inputManager.onButtonDown += PerformClickActions;
		}
	}

	public virtual void DisableGenericInterfaceClicks()
	{
		if (clicksEnebled)
		{
			clicksEnebled = false;
			inputManager.onButtonDown -= PerformClickActions;
		}
	}

	// Subclasses compare the button's name with AllButtons
	public virtual void PerformClickActions(GameObject button)
	{
	}

	// The input manager outlives the scene, so a destroyed view must leave its events.
	public virtual void OnDestroy()
	{
		DisableGenericInterfaceView();
		if (loader != null)
		{
			loader.onInterfaceWasLoaded -= AllWasLoaded;
		}
	}
}

using UnityEngine;

/// <summary>
/// Base of the menu screens' views. The view tells its controller about itself when it is added;
/// the controller enables it (MenuController.LoadMenu calls EnableViewInterface), so it does not
/// enable itself after Start.
/// </summary>
public class GenericMenuInterfaceView : GenericInterfaceView
{
	protected IMenuController menuController;
	// This view as a component: input is dropped while it is disabled.
	protected Behaviour cachedComponent;

	protected override void Awake()
	{
		base.Awake();
		cachedComponent = this;
		menuController = Singleton<GameManager>.Instance.GetMenuManager();
		GenericMenuInterfaceController controller = GetComponent<GenericMenuInterfaceController>();
		if (controller)
		{
			controller.SetCorrespondingView(this);
		}
	}

	// A view without a controller (the preloader's) enables itself as a plain view does.
	protected override void ViewStarted()
	{
		if (!GetComponent<GenericMenuInterfaceController>())
		{
			EnableGenericInterfaceView();
		}
	}

	// 3D button hooks a view may override; SelectLevelView forwards them to its controller.
	public virtual void PerformButtonDownActions3D(Object button)
	{
	}

	public virtual void ReleaseTouch(Object button)
	{
	}
}

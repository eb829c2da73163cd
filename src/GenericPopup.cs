using UnityEngine;

/// <summary>
/// Base of the popups. The loader sets parent, the object that opened the popup. Once the popup's
/// Start has run, EnablePopup takes the clicks from the parent's view; ClosePopup gives them back
/// (through the parent's menu controller when it has one) and destroys the popup.
/// </summary>
public class GenericPopup : GenericInterfaceView
{
	public GameObject parent;

	protected override void ViewStarted()
	{
		EnablePopup();
	}

	public virtual void EnablePopup()
	{
		if (parent)
		{
			GenericInterfaceView parentView = parent.GetComponent<GenericInterfaceView>();
			if (parentView)
			{
				parentView.DisableGenericInterfaceClicks();
			}
		}
		EnableGenericInterfaceView();
	}

	// Stops the popup's clicks; it stays on screen.
	public virtual void DisablePopup()
	{
		DisableGenericInterfaceView();
	}

	public virtual void ClosePopup()
	{
		DisablePopup();
		if (parent)
		{
			GenericMenuInterfaceController parentController = parent.GetComponent<GenericMenuInterfaceController>();
			GenericInterfaceView parentView = parent.GetComponent<GenericInterfaceView>();
			if (parentController)
			{
				parentController.EnableViewInterface(gameObject);
			}
			else if (parentView)
			{
				parentView.EnableGenericInterfaceView();
			}
		}
		DestroyPopup();
	}

	public virtual void DestroyPopup()
	{
		Destroy(gameObject);
	}
}

using UnityEngine;
using System;

/// <summary>
/// Loads scenes and popups, and tells listeners when an interface has finished loading.
/// </summary>
public interface IAssetLoader
{
	event Action<string> onInterfaceWasLoaded;

	void LoadNewScene (string sceneName, bool showLoading, LoadingDirection direction);

	void LoadPopup (string popupName, GameObject parent);

	void TriggerInterfaceWasLoadedEvent (string currentInterface);
}

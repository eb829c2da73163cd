using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Loads scenes and popups. After a scene load it reports the scene as loaded, once the new
/// scene's objects have started.
/// </summary>
public class AssetsLoaderManager : MonoBehaviour, ILoader
{
	private const string popupsFolder = "Popups/";

	public event Action<string> onInterfaceWasLoaded;

	public void LoadNewScene (string sceneName, bool showLoading, LoadingDirection direction)
	{
		if (showLoading)
			GeneralFunctions.StartLoadingIndicator ();
		Application.LoadLevel (sceneName);
		StartCoroutine (SceneWasLoaded (sceneName, showLoading));
	}

	private IEnumerator SceneWasLoaded (string sceneName, bool showLoading)
	{
		// The scene is built on the next frame and its objects start on the one after.
		yield return null;
		yield return null;
		if (showLoading)
			GeneralFunctions.StopLoadingIndicator ();
		TriggerInterfaceWasLoadedEvent (sceneName);
	}

	// The popup is named exactly as asked, so it can be found by that name, and is handed the
	// object that opened it.
	public void LoadPopup (string popupName, GameObject parent)
	{
		GameObject popup = Instantiate (Resources.Load (popupsFolder + popupName)) as GameObject;
		popup.name = popupName;
		popup.GetComponent<GenericPopup> ().parent = parent;
	}

	public void TriggerInterfaceWasLoadedEvent (string currentInterface)
	{
		if (onInterfaceWasLoaded != null)
			onInterfaceWasLoaded (currentInterface);
	}
}

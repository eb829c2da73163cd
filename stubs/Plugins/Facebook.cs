// Stands in for the Facebook plug-in and the game's calls on it (FbFunctions, FbEvents). No one is
// signed in to Facebook here, so every call answers with an error message on the next frame.
using UnityEngine;
using System;
using System.Collections;

public class FbFunctions : MonoBehaviour
{
	private const string notSignedIn = "Not signed in to Facebook";

	public void CallFBFeed ()
	{
		StartCoroutine (ReportError (notSignedIn));
	}

	public void OpenPageToLike (string pageId)
	{
		StartCoroutine (ReportError (notSignedIn));
	}

	private IEnumerator ReportError (string message)
	{
		yield return null;
		FbEvents.ErrorMessage (message);
	}
}

public static class FbEvents
{
	public static event Action onShareSuccess;
	public static event Action<string> onErrorMessage;
	public static event Action<bool> onPageIsLiked;

	internal static void ErrorMessage (string message)
	{
		Debug.Log (message);
		if (onErrorMessage != null)
			onErrorMessage (message);
	}
}

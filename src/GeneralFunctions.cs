using UnityEngine;

public static class GeneralFunctions
{
	// True while a long operation (a purchase, a share, a scene load) is under way.
	public static bool loadingIndicatorShown;

	// The world point under a screen position, on the camera's near plane.
	public static Vector3 ScreenToWorld (Vector2 position, Camera camera)
	{
		return camera.ScreenPointToRay (position).origin;
	}

	public static bool IsMobile ()
	{
#if UNITY_ANDROID || UNITY_IPHONE
		return true;
#else
		return false;
#endif
	}

	public static void StartLoadingIndicator ()
	{
		loadingIndicatorShown = true;
	}

	public static void StopLoadingIndicator ()
	{
		loadingIndicatorShown = false;
	}
}

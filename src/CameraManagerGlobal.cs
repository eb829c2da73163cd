using UnityEngine;

/// <summary>
/// Sits on the scene's GUI camera and makes it known to every script.
/// </summary>
public class CameraManagerGlobal : MonoBehaviour
{
	public static Camera guiCamera;

	void Awake ()
	{
		guiCamera = GetComponent<Camera> ();
	}
}

using UnityEngine;

/// <summary>
/// Debug output. Messages are written only while printToScreen is on (GameManager's onScreenDebug).
/// </summary>
public class DebugMessages : MonoBehaviour
{
	public static bool printToScreen;

	public static void Write (object message)
	{
		if (printToScreen)
			Debug.Log (message);
	}
}

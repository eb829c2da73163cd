using UnityEngine;

/// <summary>
/// A wheel of a menu car vehicle (a child of the vehicle). On request it takes the colour of the
/// vehicle's current upgrade part; also when its vehicle is shown again.
/// </summary>
public class WheelComponentMenu : MonoBehaviour
{
	public static event System.Action onUpdateWheel;

	public static void TriggerUpdateWheelEvent()
	{
		if (onUpdateWheel != null)
		{
			onUpdateWheel();
		}
	}

	void OnEnable()
	{
		onUpdateWheel += UpdateWheel;
		UpdateWheel();
	}

	void OnDisable()
	{
		onUpdateWheel -= UpdateWheel;
	}

	void UpdateWheel()
	{
		foreach (Transform part in transform.parent)
		{
			if (part.name.StartsWith("Upgrade_") && part.gameObject.activeSelf)
			{
				gameObject.renderer.material.color = part.gameObject.renderer.material.color;
			}
		}
	}
}

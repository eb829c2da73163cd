using UnityEngine;

/// <summary>
/// Dresses the menu car. Each vehicle is a child named after its CarTransforms value, holding the
/// parts "Upgrade_<upgrade>" (only the current one active, tinted with colors[colour]) and the
/// bodies "Skin_<skin>" (only the current skin active; the skin is the same on every vehicle).
/// </summary>
public class TruckUpgradesCheck : MonoBehaviour
{
	public Color[] colors;
	private int[] currentUpgrades = new int[4];
	private int[] currentColours = new int[4];
	private int currentSkin;

	void Start()
	{
		// The menu car starts with the look saved for each vehicle.
		GameStatus gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		for (int car = 0; car < currentUpgrades.Length; car++)
		{
			CarUpgrade carUpgrade = gameStatus.GetCarUpgrade(car);
			SetCarUpgrades(false, car, carUpgrade.currentUpgrade, carUpgrade.currentColor, carUpgrade.currentSkin);
		}
		WheelComponentMenu.TriggerUpdateWheelEvent();
	}

	/// <summary>
	/// Shows an upgrade, colour and skin on one vehicle; -1 keeps what it shows now. updateWheels
	/// also makes the wheels take the new colour (callers may do it later through
	/// WheelComponentMenu.TriggerUpdateWheelEvent).
	/// </summary>
	public void SetCarUpgrades(bool updateWheels, int car, int upgrade, int colour, int skin)
	{
		if (upgrade != -1)
		{
			currentUpgrades[car] = upgrade;
		}
		if (colour != -1)
		{
			currentColours[car] = colour;
		}
		if (skin != -1)
		{
			currentSkin = skin;
		}

		foreach (Transform part in transform.FindChild(((CarTransforms)car).ToString()))
		{
			if (part.name.StartsWith("Upgrade_"))
			{
				bool current = part.name == "Upgrade_" + currentUpgrades[car];
				part.gameObject.SetActive(current);
				if (current)
				{
					part.gameObject.renderer.material.color = colors[currentColours[car]];
				}
			}
		}
		for (int i = 0; i < currentUpgrades.Length; i++)
		{
			foreach (Transform part in transform.FindChild(((CarTransforms)i).ToString()))
			{
				if (part.name.StartsWith("Skin_"))
				{
					part.gameObject.SetActive(part.name == "Skin_" + currentSkin);
				}
			}
		}

		if (updateWheels)
		{
			WheelComponentMenu.TriggerUpdateWheelEvent();
		}
	}
}

using UnityEngine;

/// <summary>
/// The upgrade buttons panel ("PrefabUpgrades"). Added at run time, so it finds its parts by name:
/// groups "Upgrade_<upgrade>" holding the colour buttons "Color_<colour>" (collider and a TextMesh
/// for the price), and the markers "Select1" (upgrade 1) and "Select2" (the other upgrade).
/// </summary>
public class UpgradesPrefabManager : MonoBehaviour
{
	private GameObject select1, select2;

	void Awake()
	{
		select1 = transform.FindChild("Select1").gameObject;
		select2 = transform.FindChild("Select2").gameObject;
		InitializePrefab(MenuCarTransformManager.currentTransform);
	}

	public void ActivateSelect1()
	{
		select1.SetActive(true);
		select2.SetActive(false);
	}

	public void ActivateSelect2()
	{
		select1.SetActive(false);
		select2.SetActive(true);
	}

	public void DeactivateSelect()
	{
		select1.SetActive(false);
		select2.SetActive(false);
	}

	/// <summary>
	/// No upgrade button takes clicks while a purchase is being confirmed.
	/// </summary>
	public void DisableColliders()
	{
		foreach (Transform upgrade in transform)
		{
			if (upgrade.name.StartsWith("Upgrade_"))
			{
				foreach (Transform button in upgrade)
				{
					button.gameObject.collider.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Shows the prices of this vehicle's upgrades (empty when owned) and makes every button
	/// clickable again.
	/// </summary>
	public void InitializePrefab(int car)
	{
		GameStatus gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		DeactivateSelect();
		foreach (Transform upgrade in transform)
		{
			if (upgrade.name.StartsWith("Upgrade_"))
			{
				int currentUpgrade;
				int.TryParse(upgrade.name.Split('_')[1], out currentUpgrade);
				foreach (Transform button in upgrade)
				{
					int currentColor;
					int.TryParse(button.name.Split('_')[1], out currentColor);
					int price = gameStatus.getUpgradePrice(car, currentUpgrade, currentColor);
					string priceText = price.ToString();
					if (price == 0)
					{
						priceText = string.Empty;
					}
					else if (price == -1)
					{
						priceText = Singleton<GameManager>.Instance.GetTextmanager().GetText(TextIds.free_id.ToString());
					}
					button.GetComponent<TextMesh>().text = priceText;
					button.gameObject.collider.enabled = true;
				}
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// The skins panel (MenuInterfaces/Skins). skinButtons[i] is named "Skin_<i>" and priceTexts[i]
/// shows its price (empty when owned); select sits on the button of the skin on the car.
/// </summary>
public class SkinsPrefabManager : MonoBehaviour
{
	public GameObject[] skinButtons;
	public TextMesh[] priceTexts;
	public GameObject select;

	void Start()
	{
		GameStatus gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		InitializeSkinsPrefab(gameStatus.GetCurrentSkin(), gameStatus.GetAvailableSkins());
	}

	public void InitializeSkinsPrefab(int currentSkin, int[] availableSkins)
	{
		for (int i = 0; i < skinButtons.Length; i++)
		{
			if (availableSkins[i] == 0)
			{
				priceTexts[i].text = string.Empty;
			}
			else
			{
				priceTexts[i].text = availableSkins[i].ToString();
			}
		}
		ChangeCurrentSkin(currentSkin);
		ChankeSkinButtonStates(true);
	}

	public void ChangeCurrentSkin(int skin)
	{
		select.SetActive(true);
		select.transform.parent = skinButtons[skin].transform;
		select.transform.position = skinButtons[skin].transform.position;
	}

	/// <summary>
	/// Turns the skin buttons' clicks on or off.
	/// </summary>
	public void ChankeSkinButtonStates(bool enabled)
	{
		for (int i = 0; i < skinButtons.Length; i++)
		{
			skinButtons[i].collider.enabled = enabled;
		}
	}
}

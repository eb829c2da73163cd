using UnityEngine;

/// <summary>
/// The level's tutorials: the gun tutorial (popup once per level, and an arrow on the fire
/// button until the player fires) and the chopper tutorial popup.
/// </summary>
public class TutorialManager
{
	public const string fireArrowPrefab = "Arrow/ArrowHolder_InGame";

	private GameObject fireArrow;
	private bool gunTutorialShown;

	public TutorialManager(IPlayerInput playerInput)
	{
		playerInput.onScreenControllPressed += FirePressed;
	}

	public void ShowGunTutorial(GameObject parent)
	{
		if (!gunTutorialShown)
		{
			gunTutorialShown = true;
			ShowTutorial(PopupNames.Tutorial_Popup, parent);
		}
		if (fireArrow == null)
		{
			fireArrow = Object.Instantiate(Resources.Load(fireArrowPrefab)) as GameObject;
			GameObject fireButton = GameObject.Find(AllButtons.FireButton_InGameInterface.ToString());
			if (fireButton != null)
				fireArrow.transform.position = fireButton.transform.position;
		}
	}

	public void ShowChopperTutorial(GameObject parent)
	{
		ShowTutorial(PopupNames.TutorialHeli_Popup, parent);
	}

	// The popup pauses the game; its close button resumes it (LevelController.ResumeWithScale).
	private void ShowTutorial(PopupNames popup, GameObject parent)
	{
		Time.timeScale = 0;
		Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(popup.ToString(), parent);
	}

	public void DestroyFireArrow()
	{
		if (fireArrow != null)
		{
			Object.Destroy(fireArrow);
			fireArrow = null;
		}
	}

	// Firing with the arrow shown ends the fire tutorial for good.
	private void FirePressed(Keys key)
	{
		if (key == Keys.fire && fireArrow != null)
		{
			DestroyFireArrow();
			Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showFireTutorial = false;
			Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
		}
	}
}

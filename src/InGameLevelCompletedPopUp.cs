/*
 * Shows the level-complete results and routes its buttons. Start writes this run's XP, this run's
 * coins and the saved coin total into text meshes found by name. Restart sets the current level
 * back to the old level properties held by the level controller and reloads it, and the menu
 * button asks the level controller for the next scene. Both then close and disable the popup.
 */
using UnityEngine;

public class InGameLevelCompletedPopUp : GenericPopup
{

    public override void Start()
    {
        base.Start();
        GameObject.Find("ExperienceValueText").GetComponent<TextMesh>().text = LevelController.xpLocal.ToString();
        GameObject.Find("CoinsValueText").GetComponent<TextMesh>().text = LevelController.coinsLocal.ToString();

        GameObject.Find("TotalCoinsValueText").GetComponent<TextMesh>().text = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins().ToString();

    }
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.RestartButton_InGameLevelCompletedPopup.ToString())
        {
            // Runs before the load below, which reads GameStatus.currentLevel.
            Singleton<GameManager>.Instance.GetGameStatus().SetCurrentLevel(Singleton<LevelController>.Instance.GetOldLevelProperties().currentPack, Singleton<LevelController>.Instance.GetOldLevelProperties().currentWorld,
                Singleton<LevelController>.Instance.GetOldLevelProperties().currentLevel);

            loader.LoadNewScene(GameStatus.currentLevel, true, LoadingDirection.Default);
            ClosePopup();
            DisablePopup();

        }
        if (button.name == AllButtons.MenuButton_InGameLevelCompletedPopup.ToString())
        {
            Singleton<LevelController>.Instance.LoadNextGameScene();
            ClosePopup();
            DisablePopup();
        }
    }


}

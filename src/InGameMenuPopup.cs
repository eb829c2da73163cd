/*
 * Routes the pause-menu popup's buttons: menu loads the Garage_Small scene with time scale back at
 * 1 and asks for the level-select interface, resume closes the popup, and restart reloads
 * GameStatus.currentLevel. Destroying the popup resumes the level through the level controller's
 * counter before the base teardown.
 */
using UnityEngine;

public class InGameMenuPopup : GenericPopup
{

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.MenuButton_InGameMenuPopup.ToString())
        {
            loader.LoadNewScene(SceneNames.Garage_Small.ToString(), true, LoadingDirection.Default);
            Time.timeScale = 1;
            Singleton<GameManager>.Instance.SetInterfaceToLoad(MenuInterfaces.LevelSelect);
            DisablePopup();
            Debug.Log("Menu Button");
        }
        if (button.name == AllButtons.ResumeButton_InGameMenuPopup.ToString())
        {
            DisablePopup();
            ClosePopup();    
        }
        if (button.name == AllButtons.RestartButton_InGameMenuPopup.ToString())
        {    
            loader.LoadNewScene(GameStatus.currentLevel, true,LoadingDirection.Default);
            DisablePopup();
        }
    }

    public override void DestroyPopup()
    {
        Singleton<LevelController>.Instance.ResumeGameWithCounter();
        base.DestroyPopup();
    }
}

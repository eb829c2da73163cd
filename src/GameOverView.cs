/*
 * Routes the game-over screen's buttons: after the base handler runs, restart loads the Level1
 * scene and main menu loads the title screen, both through the controller with the default loading
 * direction.
 */
using UnityEngine;

public class GameOverView : GenericInterfaceView {

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == AllButtons.RestartButton_GameOver.ToString())
        {

            Debug.Log("Instructions");
            correspondingController.LoadNewScene(SceneNames.Level1.ToString(), true, LoadingDirection.Default);
        }

        if (button.name == AllButtons.MainMenuButton_GameOver.ToString())
        {
            Debug.Log("Instructions");
            correspondingController.LoadNewScene(SceneNames.TitleScreen.ToString(), true, LoadingDirection.Default);
        }
    }
}

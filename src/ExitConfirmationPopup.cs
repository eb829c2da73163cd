/*
 * Handles clicks on the exit confirmation popup. Yes quits the application; No restarts the menu
 * intro animation and closes the popup.
 */
using UnityEngine;

public class ExitConfirmationPopup :  GenericPopup
{
    public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		if(button.name == AllButtons.YesButton_ConfirmationPopup.ToString())
		{
			Application.Quit();
		}
		if(button.name == AllButtons.NoButton_ConfirmationPopup.ToString())
		{
			Debug.Log("START INTRO1");
			Singleton<MenuController>.Instance.StartAnimation(AnimTriggers.StartIntro);
			ClosePopup();
		}
	}
}

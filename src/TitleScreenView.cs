/*
 * Handles clicks and keys on the title screen. Play and Settings play a sound, load the next menu,
 * reverse the logo animation and disable this view, while the back and logo buttons send the
 * hosting page elsewhere through browser script. Enabling the view plays the intro only once per
 * run, and Update adds an Escape-key exit prompt.
 */
using UnityEngine;

public class TitleScreenView: GenericMenuInterfaceView
{
    public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);

		//Play button
        if (button.name == AllButtons.PlayButton_TitleScreen.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
            menuController.LoadMenu(MenuInterfaces.Upgrades1, this.gameObject, 1.0f);
			GameObject.Find("Logo_Trucksform_2").GetComponent<Animator>().SetTrigger("ReverseLogo");
			DisableGenericInterfaceView();
		}
		
		if(button.name == AllButtons.SettingsButton_TitleScreen.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
            menuController.LoadMenu(MenuInterfaces.Settings, this.gameObject, 1.0f);
			GameObject.Find("Logo_Trucksform_2").GetComponent<Animator>().SetTrigger("ReverseLogo");
			DisableGenericInterfaceView();
		}
		
		// This back button loads no menu and leaves the view enabled; it only redirects the parent
		// page.
		if(button.name == AllButtons.BackButton_TitleScreen.ToString())
		{
			// A null url becomes an empty string, so EscapeURL always gets a string.
			Application.ExternalEval("parent.location.href='http://www.cynenor.example/?utm_source="+ WWW.EscapeURL(GameManager.url ?? string.Empty) +"&utm_medium=more-games-TitleScreen&utm_campaign=trucksform'");
		}
		
		if(button.name == AllButtons.CyneNorLogoButton.ToString())
		{
			Application.ExternalEval("parent.location.href='http://www.cynenor.example/?utm_source="+ WWW.EscapeURL(GameManager.url ?? string.Empty) +"&utm_medium=logo&utm_campaign=trucksform'");
			
		}

		if(button.name == AllButtons.GooglePlayButton.ToString())
		{
			Application.ExternalEval("parent.location.href='https://play.google.com/store/apps/details?id=com.qualelix.trucksform'");
			GA.API.Design.NewEvent("GooglePlay");
		}
	}

	
	public override void EnableGenericInterfaceView()
	{
		base.EnableGenericInterfaceView();
		
		// The flag is static on GameManager, so returning here from another menu skips the intro
		// but still restarts the logo and view animations.
		if(!GameManager.firstRun)
		{
			GameManager.firstRun = true;
			this.menuController.StartAnimation(AnimTriggers.StartIntro);
		}
		GameObject.Find("Logo_Trucksform_2").GetComponent<Animator>().SetTrigger("StartLogo");
		this.gameObject.GetComponent<Animator>().SetTrigger("StartAnimation");
	}
	
	public override void Update()
	{
		base.Update();
		
		// GameObject.Find returns null when no active popup has that name, so repeated Escape
		// presses never open a second exit popup.
		if(Input.GetKeyDown(KeyCode.Escape) && !GameObject.Find("ExitConfirmation_Popup"))
		{
			this.correspondingController.LoadPopup(PopupNames.ExitConfirmation_Popup.ToString(), this.gameObject);
			this.menuController.StartAnimation(AnimTriggers.StartIntroReverse);
			GameObject.Find("Logo_Trucksform_2").GetComponent<Animator>().SetTrigger("ReverseLogo");
			
		}
	}
}

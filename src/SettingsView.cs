using UnityEngine;
using System.Collections;

public class SettingsView : GenericMenuInterfaceView 
{
	private SettingsController settingsController;

    public override void Start() 
	{
		// The coroutine keeps polling until SettingsController is present, so a click before then
		// would find settingsController null.
		StartCoroutine(InitializeSettingsView());
        base.Start();
	}

	//Start work
    private IEnumerator InitializeSettingsView() 
	{
		settingsController = gameObject.GetComponent<SettingsController>();

		while (settingsController == null) 
		{
			settingsController = gameObject.GetComponent<SettingsController>();		
			yield return null;
		}
	}
	//END START work
	
    //Passes the command to menuController | new interface
    public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		//Si hemos precionado el boton "QL1" entonces en menú de calidad (video quality) ponemos graficos de baja calidad
        if (button.name == AllButtons.QL1.ToString()) 
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonBig_Click);
			settingsController.SetLowQuality();
        }
		//Si hemos precionado el boton "QL2" entonces en menú de calidad (video quality) ponemos graficos de alta calidad
        if (button.name == AllButtons.QL2.ToString()) 
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonBig_Click);
			settingsController.SetHighQuality();
        }
		//Si hemos precionado el boton para camibar lenguaje, entonces  ...
		if (button.name == AllButtons.NextLanguage_Settings.ToString()) 
		{
			print("CheckLanguage");
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonBig_Click);
			settingsController.ChangeLanguage();
		}
		//Si hemos precionado el boton de volver atras mostrando la interface anterior
		if(button.name == AllButtons.BackButton_Menu.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Back);
            menuController.LoadMenu(MenuInterfaces.TitleScreen, this.gameObject, 1.0f);

			// Disabled after LoadMenu starts the transition to the title screen, so this view
			// stops taking clicks at once.
			DisableGenericInterfaceView();
		}
		//Si hemos precionado el boton para eliminar la base de datos
		if(button.name == AllButtons.ClearData.ToString()) 
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonBig_Click);
		}
	}

}

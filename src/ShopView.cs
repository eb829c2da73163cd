using UnityEngine; 

public class ShopView : GenericMenuInterfaceView
{
    #region PROPERTIES
    private ShopController shopController;//toma el controlador de la tienda para poder usar los metodos
    #endregion PROPERTIES
    
    #region START AND UPDATE
    //metodo de UnityEngine que sirve para iniciar variables y que se inicia por unico vez (no como UPDATE)
    public override void Start() 
	{
        base.Start(); //inicamos el metodo "Start" de la clase que estemos extendiendo
        shopController = GetComponent<ShopController>();//giving value to a variable past throgh GetComponent()

    }

    //Toma estos datos por parte del boton que ha sido precionado...menus etc..
    //Este metodo es ejecutado por el Update de GenericMenuInterfaceView
    public override void PerformClickActions(GameObject button)
	{
        base.PerformClickActions(button);
        //Si se ha precionado el boton de volver atrás entonces cargamos la scena que queremos mostrar, ademas de desconectar este scena |  cargamos los upgrades 2
        if (button.name == AllButtons.BackButton_Menu.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Back);
            menuController.LoadMenu(MenuInterfaces.Upgrades2, this.gameObject, 1.0f);
			DisableGenericInterfaceView();
		}

		//Si se ha precionado el boton para pasar a la otra interface (la cual es LevelSelect) entonces se ejecuta
        if (button.name == AllButtons.NextButton_Upgrades2.ToString())
		{
			Debug.Log("LevelSelect");
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
            menuController.LoadMenu(MenuInterfaces.LevelSelect, this.gameObject, 1.0f);
			DisableGenericInterfaceView(); 
		}

        //Si hemos precionado el botón de upgrades entonces cargamos el menu (scene) de upgrades2
		if(button.name == AllButtons.UpgradesButton_Upgrades2.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
            Debug.Log("Upgrade");
            menuController.LoadMenu(MenuInterfaces.Upgrades2, this.gameObject, 1.0f);
			DisableGenericInterfaceView();
		}

        //Si hemos precionado el boton de skins entonces cargamos el menu (scene) qu contendrá la parte de skins
		if(button.name == AllButtons.SkinsButton_Upgrades2.ToString())
		{
			Debug.Log("skins");
			// Static flag read by Upgrades2Controller so the Upgrades2 menu opens on the skins
			// part.
			Upgrades2Controller.showSkinsPrefab = true;
			menuController.LoadMenu(MenuInterfaces.Upgrades2, this.gameObject, 1.0f);
			DisableGenericInterfaceView();
		}

        //Si hemos precionado una pagina de la tienda la mostramos
        if (button.name.Contains("Page")) 
		{
			shopController.ChangePage(button.name);
		}

        //Si hemos precionado un pack (que en este caso no se refiere a los tres chulos (morado, azul, rojo) sino más bien la parte donde saldra el item que hemos paresionado)
		if(button.name.Contains("pack"))
		{
			shopController.BuyItem(button.name);
		}

        //Si hemos precionado el botón de pasar item entonces llamamos a ShopController --> Cambiamos de item
        if (button.name == AllButtons.ShopNextPack.ToString()) 
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Shop_Page);
            // Relative page step: +1 for next, -1 for previous.
            shopController.ChangePage(1);
		}

        //Si hemos precionado el botón de pasar item (en este caso el anterior o previo) entonces llamamos a ShopController --> Cambiamos de item
        if (button.name == AllButtons.ShopPreviousPack.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Shop_Page);
            shopController.ChangePage(-1);
		}
        if(button.name == AllButtons.WatchVideo.ToString()) 
		{
			shopController.WatchVideo();
		}
        // FbShare= comor sabemos es el boton de compartir con los amigos en el Facebook
        if(button.name == AllButtons.FbShare.ToString()) 
		{
			shopController.ShareOnFacebook();
		}

        // FbLike= comor sabemos es el boton de like con los amigos en el Facebook
        if(button.name == AllButtons.FbLike.ToString()) 
		{
			shopController.FbLike();
		}

    }
    #endregion START AND UPDATE

}

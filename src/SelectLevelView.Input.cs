using UnityEngine; 

public partial class SelectLevelView : GenericMenuInterfaceView
{
	private Camera activeCamera;

    private RaycastHit hit;
	private Ray ray;
    private Touch touch;
	/// <summary>
	/// The first call to EnableGenericInterfaceView only sets this flag, so the view enables itself
	/// starting with the second call.
	/// </summary>
	private bool activate;

    private SelectLevelController selectLevelController;

    // Start is in SelectLevelView.cs.
	
    //Executed when all assets was loaded
	public override void AllWasLoaded(string currentInterface)
	{
		base.AllWasLoaded(currentInterface);
		this.activeCamera = GameObject.Find ("Camera").GetComponent<Camera>();
	}

    public override void EnableGenericInterfaceView()
	{
		if(activate)
		{
			if (!viewIsEnabled)
			{
				// Hooks the level controller's touch and 3D button handlers only on the
				// disabled-to-enabled transition, so none is added twice.
				this.inputManager.onScreenTouch += selectLevelController.ScreenTouchEvent;
				this.inputManager.onButtonDown += selectLevelController.PerformButtonDownActions3D;
                this.inputManager.onButtonUp += selectLevelController.ReleaseTouch;
				this.EnableGenericInterfaceClicks();
			}
			base.EnableGenericInterfaceView();
		}
		activate = true;
	}

    public override void DisableGenericInterfaceView()
	{
		// Unhooks only if the view is enabled, matching the subscribe guard in
		// EnableGenericInterfaceView.
		if (this.viewIsEnabled)
		{
				this.inputManager.onScreenTouch -= selectLevelController.ScreenTouchEvent;
				this.inputManager.onButtonDown -= selectLevelController.PerformButtonDownActions3D;
                this.inputManager.onButtonUp -= selectLevelController.ReleaseTouch;
			this.DisableGenericInterfaceClicks();
		}
		base.DisableGenericInterfaceView();
	}

    public override void EnableGenericInterfaceClicks()
	{
		// clicksEnebled guards the extra ButtonDownClickActions subscription, so repeated enables
		// keep one handler.
		if(!this.clicksEnebled)
		{
			this.inputManager.onButtonDown += this.ButtonDownClickActions;
		}
		base.EnableGenericInterfaceClicks();
	}

    public override void DisableGenericInterfaceClicks()
	{
		if(this.clicksEnebled)
		{
			this.inputManager.onButtonDown -= this.ButtonDownClickActions;
		}
		base.DisableGenericInterfaceClicks();
	}	

	

    // If player wants to rotate or load menu from Select Level Screen
    private void ButtonDownClickActions(Object button)
	{
		// These act on button down, unlike the base click handling in PerformClickActions.
		if(button.name == AllButtons.PreviousWorldButton_LevelSelect.ToString())
		{
			selectLevelController.RotateSlides(button.name);
		}
		if(button.name == AllButtons.NextWorldButton_LevelSelect.ToString())
		{
			selectLevelController.RotateSlides(button.name);
		}
		if(button.name == AllButtons.CyneNorLogoButton.ToString())
		{
			Application.ExternalEval("parent.location.href='http://www.cynenor.example/?utm_source="+ WWW.EscapeURL(GameManager.url ?? string.Empty) +"&utm_medium=logo&utm_campaign=trucksform'");

		}
		if(button.name == AllButtons.MoreGamesButton.ToString())
		{
			Application.ExternalEval("parent.location.href='http://www.cynenor.example/?utm_source="+ WWW.EscapeURL(GameManager.url ?? string.Empty) +"&utm_medium=more-games-SelectLevel&utm_campaign=trucksform'");
		}


    }

    #region UPDATE
    // This method is executed by the UPDATE ALL() function (UnityEngines method)
    public override void PerformClickActions(GameObject button)
	{
        base.PerformClickActions(button);

        if (button.name == AllButtons.BackButton_Menu.ToString())
		{
			this.menuController.LoadMenu(MenuInterfaces.Upgrades1, this.gameObject, 0f);
			selectLevelController.DisableSelectLevelController ();
			// Unless step[0] is already set, moves the single true flag in step[0..2] back by one
			// index, then reactivates the packs. If step[0] is false, index 0 never matches, so
			// i-1 is at least 0.
			if(!selectLevelController.step[0]){
				for(int i=0;i<=2;i++){
					if(selectLevelController.step[i])
					{
						selectLevelController.step[i]=false;
						selectLevelController.step[i-1] = true;
					}
				}
				selectLevelController.ActivatePacks ();
			}
		}
	}


    //Mouse and touch input detection (Update methode is UNITY methode and it is in GenericMenuInterfaceView)
    public override void Update() 
	{
		//Si no se esta cambiando el nivel es por que no hemos precionado un boton, es por ello que se puede detectar el Touch y el Mouse
		//el mouse es util para la web
        base.Update();
		
		// Verifies if an active camera exists  (if the animation is running when player wants change to another menu, then activeCamera destroyed)
		// camera Attached to SelectLevelMooving Object
		if(this.activeCamera)
		{
				//If is a mobile device we take care of the touch screen
				if( GeneralFunctions.IsMobile() )
				{   
					//If player toucheds screen at least one time
                    if (Input.touchCount > 0)
					{
						// If we recive multiples touchs, we take all of them and we store in a variable  called "Touch touch"
                        for ( int i = 0; i < Input.touchCount; i++ )
						{
							// Each touch is reported separately, so a second finger produces its
							// own touch, down and up events in the same frame.
							touch = Input.GetTouch(i);//store touch in this Touch object
                            this.inputManager.TriggerScreenTouchEvent(touch.position);// passed the communication to EVENTS. Notificamos al EVENTO que se ha tocado la pantalla y se le pasa un dato con el cual se detecta la touch position
							if (touch.phase == TouchPhase.Ended)//if the touch end
							{
								this.inputManager.TriggerScreenTouchEndedEvent(touch.position);
							}
							
							//Rayo detector de colisiones in 3D / hacia cual dirección
							this.ray = this.activeCamera.ScreenPointToRay(Input.GetTouch(i).position);
							
							//Object world detector
							//Execute if the rayCast coleaders with an object with the flag "Buttons"
							if(Physics.Raycast (this.ray, out this.hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Buttons")))	//flag
							{
								//Notificamos a los EVENTOS que  el usuario toco un objeto con "buttons en la pantalla"
								if (touch.phase == TouchPhase.Began)										// If it is the first touch
								{
									this.inputManager.TriggerButtonDownEvent(this.hit.collider.gameObject);			// Detect if touched object is a button
								}
								if (touch.phase == TouchPhase.Ended)										// If the touch ended
								{
									this.inputManager.TriggerButtonUpEvent(this.hit.collider.gameObject);			// Detect if touched object is a button
								}
                                if (touch.phase == TouchPhase.Moved)
								{
                                    this.inputManager.TriggerScreenMovedEvent(touch.position, hit.collider.gameObject);
								}
								
								//Notificamos a los eventos que el usuario esta precionando un objeto de tipo "buttons"
                                if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Moved)
								{
									this.inputManager.TriggerButtonPressedEvent(this.hit.collider.gameObject);
								}
								
                                this.inputManager.TriggerButtonHoverEvent (this.hit.collider.gameObject);
							}
						}
					}
				}
                else
				// Si es un pc
				{
					//Create a Ray and directs it in the direction of the mouse coordinates
                    ray = this.activeCamera.ScreenPointToRay(Input.mousePosition);

                    if (Input.GetButton("Fire1"))
					{
						//Mouse
						this.inputManager.TriggerScreenTouchEvent(Input.mousePosition);
                    
					}
                    if (Input.GetButtonUp("Fire1"))
					{
                        this.inputManager.TriggerScreenTouchEndedEvent(Input.mousePosition);
					}
					//Si detecta un object this.hit.collider... con flag de buttons |unity| 
                    if (Physics.Raycast(ray, out this.hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Buttons")))
					{
                        if (Input.GetButton("Fire1"))
						{
							//Start movement
							this.inputManager.TriggerButtonPressedEvent(this.hit.collider.gameObject);
					
						}
                        if (Input.GetButtonDown("Fire1"))
						{
							this.inputManager.TriggerButtonDownEvent(this.hit.collider.gameObject);
					
						}
						
                        if (Input.GetButtonUp("Fire1"))
						{
							//End Movement
							this.inputManager.TriggerButtonUpEvent(this.hit.collider.gameObject);
						}
                        this.inputManager.TriggerButtonHoverEvent(this.hit.collider.gameObject);
					}
				}
		}
    }
    #endregion UPDATE
}

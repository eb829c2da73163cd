using UnityEngine;
using System.Collections;


// Allows player to interact with buttons in InGameInterface arrow or on PC keyboards
public class PlayerInputView : MonoBehaviour
{
    /// <summary>
    /// Resolved from GameManager by the coroutine, which waits until it is non-null, so it may be
    /// null right after InitiatePlayerInput returns.
    /// </summary>
    private IInput 						inputManager;
    private IPlayerInput 				playerInputController;
    private ILoader						assetsLoader;

    // Objects
    private SliderPlayerController 		accelerationSlider;
    /// <summary>
    /// Guards EnableInterface and DisableInterface so the input events are subscribed at most once
    /// and unsubscribed only when subscribed.
    /// </summary>
    private bool 						playerInputViewIsActive;
    /// <summary>
    /// Last transform button clicked; ChangeButton does nothing until a click has set it.
    /// </summary>
    private GameObject 					currentTransformButton;
    private TransformController 		transformController;
    private InGameInterfaceController 	inGameInterfaceController;

    // Transform buttons
    // Truck
    // Gun
    // Drill
    // Chopper
    public GameObject[] buttons = new GameObject[3];		
    public GameObject[] buttonIcons = new GameObject[3];	
    public Sprite[] buttonSprites;							
    public GameObject[] lightIcons = new GameObject[3];		
    public Sprite[] lightSprites;							
    /// <summary>
    /// Default names for buttons[0..2] in that order; ChangeButton writes them back before renaming
    /// the clicked button to "TruckButton".
    /// </summary>
    private string[] initialNames = new string[3] {"GunButton", "DrillButton", "HelicopterButton"};

    // Variables
    public static int currentTransformKey;	// The number key of the form now shown, which the keyboard ignores
    public static Color32 iconColor;			// The Color of a button transform being changed in  the interface into the text color.
    public static Color32 iconColorDefault;		// The origina color of a button in the the interface into the text color.
    private bool showFireTutorial;
    private bool showChopperTutorial;
    
    /// <summary>
    /// Tracks whether PerformButtonClickActions is on onButtonDown, so a transform cannot start
    /// again until the animation-complete callback re-adds it.
    /// </summary>
    private bool clickActionsActive;


    // Initializes the class
    public void InitiatePlayerInput(IPlayerInput inputController)
    {
        // Must be set before any input arrives, since every handler forwards to this controller.
        playerInputController = inputController;
        StartCoroutine(InitializedScripts());
    }
    
    /// <summary>
    /// Runs as a coroutine because the input manager and asset loader may not exist yet; each is
    /// polled once per frame until non-null.
    /// </summary>
    private IEnumerator InitializedScripts()
    {
        inputManager = Singleton<GameManager>.Instance.GetInputManager();
        assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader();
        // Starts at 1, so the "1" key is ignored until this value changes.
        currentTransformKey = 1;
        PlayerInputView.iconColorDefault = new Color32(0, 250, 232, 255);

        while (inputManager == null)
        {
            inputManager = Singleton<GameManager>.Instance.GetInputManager();
            yield return null;
        }

        while (assetsLoader == null)
        {
            assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader();
            yield return null;
        }

        // Tutorial flags are copied from saved properties here; the chopper flag is written back
        // once its tutorial has been shown.
        this.showFireTutorial = Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showFireTutorial;
        this.showChopperTutorial = Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showChopperTutorial;

        inputManager.SetCamera(CameraManagerGlobal.guiCamera);
        transformController = Singleton<LevelController>.Instance.GetTransformController();
        // The interface is enabled only after the loader reports the interface as loaded, and
        // AllWasLoaded unsubscribes itself so this runs once.
        assetsLoader.onInterfaceWasLoaded += AllWasLoaded;
        TransformController.onCarAnimationComplete += CarAnimation;		// When transforma animation ends
        TransformController.onCarAnimationReverseComplete += ChangeButton; // Reverse Animation of transforming
    }

    private void AllWasLoaded(string currentInterface)
    {
        assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
        EnableInterface();
    }
    public void InitializeButtonTransform()
    {
        // Depends on the instantiated interface keeping the exact name "InGameInterface(Clone)";
        // the arrays below are taken from its controller, replacing the inspector values.
        this.inGameInterfaceController = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>();
        this.buttons = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().buttons;
        this.buttonIcons = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().buttonIcons;
        this.buttonSprites = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().buttonSprites;
        this.lightIcons = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().lightIcons;
        this.lightSprites = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().lightSprites;

    }
    private void EnableInterface()
    {
        if (!playerInputViewIsActive)
        {
            playerInputViewIsActive = true;
            inputManager.onButtonPressed += PerformButtonPressedActions; //Evento que vigila cada objeto que se esta tocando en la pantalla sea gameobject o mouse o 
            inputManager.onButtonUp += PerformButtonUpActions;
            GenericCar.onNextTransform += ActivateButtonSignal;
        }
    }

    private void DisableInterface()
    {
        if (playerInputViewIsActive)
        {
            playerInputViewIsActive = false;
            this.inputManager.onButtonPressed -= this.PerformButtonPressedActions;
            this.inputManager.onButtonUp -= this.PerformButtonUpActions;
            GenericCar.onNextTransform -= this.ActivateButtonSignal;

        }
        // Runs even when the interface was already inactive, so the animation handlers the
        // coroutine added and the click actions are always removed.
        TransformController.onCarAnimationComplete -= this.CarAnimation;
        TransformController.onCarAnimationReverseComplete -= this.ChangeButton;
        RemoveClickActions();
    }

    // Scale transform buttons
    private void ActivateButtonSignal(TransformMode transformMode)
    {
        // Only the button whose name contains the mode name gets the pulsing ScaleTransformButton;
        // all others are reset to default scale.
        for (int i = 0; i < this.buttons.Length; i++)
        {
            if (this.buttons[i].name.Contains(transformMode.ToString()))
            {
                if (transformMode == TransformMode.Gun)		// the user chose to transform in a tank
                {
                    PlayerInputView.iconColor = new Color32(255, 16, 0, 255);
                }
                if (transformMode == TransformMode.Drill)	// the user chose to transform in a excavator
                {
                    PlayerInputView.iconColor = new Color32(255, 150, 0, 255);
                }
                if (transformMode == TransformMode.Helicopter)	// the user chose to transform in a chopter
                {
                    PlayerInputView.iconColor = new Color32(0, 60, 255, 255);
                }
                if (transformMode == TransformMode.Truck)	// the user chose to transform in a truck
                {
                    PlayerInputView.iconColor = new Color32(73, 255, 0, 255);
                }
                this.buttons[i].GetComponent<ScaleTransformButton>().enabled = true;
            }
            else
            {
                this.buttons[i].GetComponent<ScaleTransformButton>().SetDefaultScale();
            }
        }
    }
    // Allows player to transform again
    private void CarAnimation(int currentTransform)
    {
        // Restores normal time and switches slow motion off that the transform sequence may have
        // set, then allows the next transform.
        Time.timeScale = 1;
        GameManager.useSlowMotion = false;
        AddClickActions();
    }

    // Adds the ability to transform cars by clicking
    private void AddClickActions()
    {
        if (!clickActionsActive)
        {
            this.clickActionsActive = true;
            this.inputManager.onButtonDown += this.PerformButtonClickActions;
        }
    }

    // Removes the ability to transform cars by clicking
    private void RemoveClickActions()
    {
        if (clickActionsActive)
        {
            this.clickActionsActive = false;
            this.inputManager.onButtonDown -= this.PerformButtonClickActions;
        }
    }

    // Changes the button for a transform by truck
    private void ChangeButton(int currentTransform, int oldTransform)
    {
        if (this.currentTransformButton != null)
        {
            this.currentTransformButton.GetComponent<ScaleTransformButton>().SetDefaultScale(); //we set first the active button that will be the Truck
            // True when the clicked button was not already the truck button; in that case it is
            // renamed to "TruckButton" so it now offers the return to truck.
            bool renameToTruck = true;

            if (this.currentTransformButton.name.Contains(CarTransforms.Truck.ToString()))
            {
                renameToTruck = false;
            }

            // Names are restored before the rename, so at most one button is called "TruckButton"
            // at a time.
            for (int i = 0; i < this.initialNames.Length; i++)
            {
                this.buttons[i].name = this.initialNames[i]; // We return to the first config
            }

            if (renameToTruck)
            {
                this.currentTransformButton.name = TransformButtons.TruckButton.ToString();  // We change the button that need to be change, the active button
            }

            // Matches sprites by substring of the button name, so each sprite name must appear in
            // exactly one button name; lightSprites must line up index for index with
            // buttonSprites.
            for (int i = 0; i < this.buttons.Length; i++) //change all vehicle sprites
            {
                for (int j = 0; j < this.buttonSprites.Length; j++)
                {
                    if (this.buttons[i].name.Contains(this.buttonSprites[j].name))
                    {
                        this.buttonIcons[i].GetComponent<SpriteRenderer>().sprite = this.buttonSprites[j];
                        this.lightIcons[i].GetComponent<SpriteRenderer>().sprite = this.lightSprites[j];
                        this.buttons[i].GetComponent<ScaleTransformButton>().SetDefaultScale();
                    }
                }
            }

            // The chopper hides the left/right arrows and shows the chopper icon on the fire
            // button; every other form shows the arrows again.
            if (currentTransform == (int)CarTransforms.Helicopter) // "transformation" is the Fire button
            {
                this.inGameInterfaceController.fireButtonIcon.sprite = this.inGameInterfaceController.chopperIcon;
                this.inGameInterfaceController.leftArrow.SetActive(false);
                this.inGameInterfaceController.rightArrow.SetActive(false);

                // Shown once per save: the flag is cleared locally and in saved properties.
                if (this.showChopperTutorial)
                {
                    Singleton<LevelController>.Instance.ChopperTutorial();
                    this.showChopperTutorial = false;
                    Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showChopperTutorial = this.showChopperTutorial;
                }
            }

            if (currentTransform == (int)CarTransforms.Gun) // "transformation" is the Fire button
            {
                this.inGameInterfaceController.fireButtonIcon.sprite = this.inGameInterfaceController.fireIcon;
                this.inGameInterfaceController.leftArrow.SetActive(true);
                this.inGameInterfaceController.rightArrow.SetActive(true);
            }

            if (currentTransform == (int)CarTransforms.Drill)
            {
                this.inGameInterfaceController.fireButtonIcon.sprite = null;
                this.inGameInterfaceController.leftArrow.SetActive(true);
                this.inGameInterfaceController.rightArrow.SetActive(true);
            }

            if (currentTransform == (int)CarTransforms.Truck)
            {
                this.inGameInterfaceController.fireButtonIcon.sprite = null;
                this.inGameInterfaceController.leftArrow.SetActive(true);
                this.inGameInterfaceController.rightArrow.SetActive(true);
            }
            // Reloaded from saved properties, so a fire tutorial skipped locally in
            // PerformButtonClickActions can show again here.
            showFireTutorial = Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showFireTutorial;
        }
    }

    private void OnDisable()
    {
        DisableInterface();
    }

    /// <summary>
    /// Each branch removes click actions after firing, blocking further transforms until
    /// onCarAnimationComplete calls AddClickActions.
    /// </summary>
    private void PerformButtonClickActions(GameObject button)
    {
        // Launch conversion event if player chose to transform in truck (using keyboard or touch screen)
        if (button.name == TransformButtons.TruckButton.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
            currentTransformButton = button;
            playerInputController.TriggerScreenControllClickedEvent(Keys.transformTruck);
            RemoveClickActions();
        }

        // Launch conversion event if player chose to transform in gun tank (using keyboard or touch screen)
        if (button.name == TransformButtons.GunButton.ToString())
        {
            // Shows the fire arrow once per load; the flag is only reset locally, so it is not
            // saved.
            if(showFireTutorial)
            {
                Singleton<LevelController>.Instance.ShowFireArrow();
                showFireTutorial = false;
            }

            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
            currentTransformButton = button;
            playerInputController.TriggerScreenControllClickedEvent(Keys.transformGun);
            RemoveClickActions(); // Puede activar nuevamente, pero nos aseguramos de que no pueda transformar hasta que termine
        }

        else
            Singleton<LevelController>.Instance.tutorialManager.DestroyFireArrow();

        // Launch conversion event if player chose to transform in drill truck...
        if (button.name == TransformButtons.DrillButton.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
            currentTransformButton = button;
            playerInputController.TriggerScreenControllClickedEvent(Keys.transformDrill);
            RemoveClickActions();
        }

        // ... or chopper (using keyboard or touch screen)
        if (button.name == TransformButtons.HelicopterButton.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
            currentTransformButton = button;
            playerInputController.TriggerScreenControllClickedEvent(Keys.Helicopter);
            RemoveClickActions();
        }

    }

    /// <summary>
    /// Fires every frame the button is held; PerformButtonUpActions sends the matching release.
    /// </summary>
    private void PerformButtonPressedActions(Object button)
    {
        //Touch or mouse pressed over screen buttons
        if (button.name == AllButtons.AccelerationButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.up);
        }

        if (button.name == AllButtons.BrakeButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.down);
        }

        if (button.name == AllButtons.BackButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.left);
        }

        if (button.name == AllButtons.FrontButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.right);
        }

        if (button.name == AllButtons.FireButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.fire);
        }
    }

    private void PerformButtonUpActions(Object button)
    {
        //Touch or mouse released over screen buttons
        if (button.name == AllButtons.AccelerationButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.up);
        }

        if (button.name == AllButtons.BrakeButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.down);
        }

        if (button.name == AllButtons.BackButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.left);
        }

        if (button.name == AllButtons.FrontButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.right);
        }

        if (button.name == AllButtons.FireButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.fire);
        }
    }


    // Input from keyboard arrows / Debug Menu
    void Update()
    {
        // Keyboard mirrors the on-screen buttons: GetKey sends pressed every frame while held and
        // GetKeyUp sends the release.
        if (this.playerInputViewIsActive)
        {
            if (Input.GetKey(KeyCode.UpArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.up);
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.down);
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.left);
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.right);
            }
            //Space Key == Fire
            if (Input.GetKey(KeyCode.Space))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.fire);
            }

            // Transform keyboard numbers / Debug Menu; like a touch, only while no transform plays
            if (Input.GetKeyDown(KeyCode.Alpha1) && currentTransformKey != 1 && clickActionsActive)
            {
                // Index is currentTransformKey - 2, so keys 2 to 4 map to buttons 0 to 2; any
                // other value outside 2..4 would go out of range.
                PerformButtonClickActions(this.buttons[currentTransformKey - 2]);
            }
            if (Input.GetKeyDown(KeyCode.Alpha2) && currentTransformKey != 2 && clickActionsActive)
            {
                PerformButtonClickActions(this.buttons[0]);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3) && currentTransformKey != 3 && clickActionsActive)
            {
                PerformButtonClickActions(this.buttons[1]);
            }
            if (Input.GetKeyDown(KeyCode.Alpha4) && currentTransformKey != 4 && clickActionsActive)
            {
                PerformButtonClickActions(this.buttons[2]);
            }

            //Keys that are not pressed/released
            if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.up);
            }
            if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.down);
            }
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.left);
            }
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.right);
            }
            if (Input.GetKeyUp(KeyCode.Space))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.fire);
            }
        }


    }
}

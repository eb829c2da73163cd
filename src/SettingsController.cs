using UnityEngine;
using System.Collections;

public class SettingsController : GenericMenuInterfaceController
{
    public SpriteRenderer[] qualityButtons;
    public Sprite lowTexture;
    public Sprite highTexture;
	protected IInput inputManager;

	private GameObject[] menuItems = new GameObject[2];							
	private Slider sliderMusic;
	private Slider sliderFx;
	private System.Array values;
	string[] languages = {"EN","FR", "ES", "DE", "IT", "RU", "JA", "KO","ZH"};


	private int currentLanguageIndex;
	private int currentItem;

	private GameObject slideToMove;

	private ISound soundManager;
	private GameStatus gameStatus;
	private Camera activeCamera;

	private Vector3 mousePosition;
	private Vector3 mouseInitialPosition;

	private float offsetSlide = 0.4f;
	private bool slidePressed;
	private bool firstPosition;
	private bool isSlide;
	
	private Transform musicBar;
	private Transform fxBar;

	private bool languageChanged;
	private bool eventsAdded;

    // Use this for initialization
    public override void Start ()
    {
        base.Start();
        gameObject.AddComponent<SettingsView>();
        menuItems[0] = GameObject.Find("Page01");
        menuItems[1] = GameObject.Find("Page02");
        checkPage();
        StartCoroutine("InitializePageSwap");
    }

    /// <summary>
    /// Securely initialize all properties
    /// </summary>
    private IEnumerator InitializePageSwap()
    {
		// Other managers may not exist yet when this starts, so each one is polled once per frame
		// until it is non-null. Everything below depends on all three, so the order of waiting
		// does not matter but all of them must finish first.
		inputManager = Singleton<GameManager>.Instance.GetInputManager();

		while (inputManager == null)
		{
			inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}

		soundManager = GameManager.Instance.GetSoundManager();
		while (soundManager == null)
		{
			soundManager = GameManager.Instance.GetSoundManager();
			yield return null;
		}
		
		gameStatus = GameManager.Instance.GetGameStatus();
		while (gameStatus == null)
		{
			gameStatus = GameManager.Instance.GetGameStatus();
			yield return null;
		}

		activeCamera = CameraManagerGlobal.guiCamera;

		slideToMove = GameObject.Find("BG");

		sliderMusic = GameObject.Find("Music").GetComponent<Slider>();
		sliderFx = GameObject.Find("Fx").GetComponent<Slider>();
		
		musicBar = sliderMusic.gameObject.transform.FindChild("Settings_SliderBar");
		fxBar = sliderFx.gameObject.transform.FindChild("Settings_SliderBar");

		// Events are hooked only after the sliders and input manager are found, because AddEvents
		// dereferences them. The eventsAdded flag keeps a second call from subscribing the same
		// handlers twice.
		AddEvents();
		
		Singleton<MenuController>.Instance.navigationBar.
			GetComponent<NavigationBarScript>().ChangeInterfaceName(TextIds.nameSettings_id, true);

		// Slider positions are set after AddEvents, so if InitializareSlider raises
		// onSlideWasMoved, the handlers already have their bars and sound manager to write to.
		SetInitialSliderPosition();
		SetInitialLanguage();
		UpdateFlag();
		UpdateQualitySettings();

	}
    
    /// <summary>
    /// Add all the events 
    /// </summary>
    private void AddEvents()
    {
    	if (!eventsAdded)
    	{
    		eventsAdded = true;
    		sliderMusic.onSlideWasMoved += ChangeMusic;
    		sliderFx.onSlideWasMoved += ChangeFx;
    		
    		inputManager.onButtonDown += ChangePages;
    	}
    }
    

    
    /// <summary>
    /// Removes all the events 
    /// </summary>
    private void RemoveEvents()
    {
    	// OnDestroy calls this, so it must run after InitializePageSwap has set the sliders and
    	// input manager. If the object is destroyed before that coroutine finishes, these fields
    	// are still null.
    	eventsAdded = false;
    	sliderMusic.onSlideWasMoved -= ChangeMusic;
    	sliderFx.onSlideWasMoved -= ChangeFx;
    	
    	inputManager.onButtonDown -= ChangePages;
    }
    
    /// <summary>
    /// On button down move to the correct page
    /// </summary>
    private void ChangePages(GameObject button)
    {
    	if (button.name == AllButtons.NextPage_Settings.ToString())
    	{
    		MovePage(button.name);
    	}
    	
    	if (button.name == AllButtons.PreviousPage_Settings.ToString())
    	{
    		MovePage(button.name);
    	}
    }
    
    /// <summary>
    /// Change the current slider position when new volume is given
    /// </summary>
    private void SetInitialSliderPosition()
    {
    	// Volumes are used directly as the bar's x scale, so a volume of 0.5 draws a half-length
    	// bar. That works only if volumes stay within 0 to 1.
    	sliderMusic.InitializareSlider(soundManager.GetMusicVolume());
    	sliderFx.InitializareSlider(soundManager.GetFxVolume());
    	
    	musicBar.localScale = new Vector3(soundManager.GetMusicVolume(), 1, 1);
    	fxBar.localScale = new Vector3(soundManager.GetFxVolume(), 1, 1);
    }
    
    /// <summary>
    /// Change the music bar local scale
    /// </summary>
    public void ChangeMusic(float value)
    {
    	musicBar.localScale = new Vector3(value, 1 , 1);
    	soundManager.SetMusicVolume(value);
    	gameStatus.savedProperties.musicVolume = value;
    }
    
    /// <summary>
    /// Change the fx bar local scale
    /// </summary>
    private void ChangeFx(float value)
    {
    	fxBar.localScale = new Vector3(value, 1 , 1);
    	soundManager.SetFxVolume(value);
    	gameStatus.savedProperties.fxVolume = value;
    }
    
    /// <summary>
    /// Set the current language to the one that is saved
    /// </summary>
    private void SetInitialLanguage()
    {
    
    	// The language index follows the order of the SuportedLanguages enum, not the order of the
    	// languages array above. If no name matches, the index keeps its previous value, which
    	// starts at 0.
    	values = System.Enum.GetValues(typeof(SuportedLanguages));
	
		for (int i = 0; i < values.Length; i++)
		{
			if (values.GetValue(i).ToString() == TextManager.currentLanguage.ToString())
			{
				currentLanguageIndex = i; 
			}
		}
    }
    
    /// <summary>
    /// Activates the correct page
    /// </summary>
    private void checkPage()
    {
    	// Every page is hidden first and then only currentItem is shown, so exactly one page is
    	// visible. currentItem must be a valid index into menuItems.
    	for (int i = 0; i <= menuItems.Length - 1; i++)
    	{
    		menuItems[i].SetActive(false);
    	}
    	
    	menuItems[currentItem].SetActive(true);
    }
    
    /// <summary>
    /// Updates the flag to the correct one 
    /// </summary>
    private void UpdateFlag()
    {
    }
    
    /// <summary>
    /// On click from the button 
    /// change the current language index
    /// </summary>
    public void ChangeLanguage()
    {
		currentLanguageIndex++;
		
		// The index only ever goes up, so it wraps from the last enum value back to the first. For
		// example, with 9 values, index 9 becomes 0. The check for a negative index is only
		// reached if the index was already negative.
		if(currentLanguageIndex >= values.Length)
		{
			currentLanguageIndex = 0;
		}
		
		if (currentLanguageIndex < 0)
		{
			currentLanguageIndex = values.Length - 1;
		}
		
		// The saved language is the enum's underlying number, not its position in the list.
		TextManager.currentLanguage = (SuportedLanguages)values.GetValue (currentLanguageIndex);
		gameStatus.savedProperties.language = (int)TextManager.currentLanguage;
		

		UpdateFlag();
		languageChanged = true;
    }
    
    /// <summary>
    /// On name receive move to the correct page
    /// </summary>
    public void MovePage(string button)
    {
    	if (button == AllButtons.NextPage_Settings.ToString())
    	{
    		// Pages wrap in both directions. With two pages, Next from page 1 goes to page 0, and
    		// Previous from page 0 goes to page 1.
    		if (currentItem < menuItems.Length  - 1)
			{
    			currentItem ++;
    		}else
    		{
    			currentItem = 0;
    		}
    		
    		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonArrow_Click, false);
    	}
    	
    	
    	if (button == AllButtons.PreviousPage_Settings.ToString())
    	{
    			
    		if (currentItem > 0)
			{
    			currentItem --;
    		}else
    		{
    			currentItem = menuItems.Length  - 1;
    		}
    		
    		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonArrow_Click, false);
    	}
    	checkPage();
    }
    
    /// <summary>
    /// On button click from - change the quality settings
    /// </summary>
    public void SetHighQuality()
    {
    	gameStatus.savedProperties.quality = 1;
    	// The quality number saved here is also the QualitySettings level and the index of the
    	// highlighted button. Level 0 means low and 1 means high, so those levels must exist in
    	// the project's quality list.
    	QualitySettings.SetQualityLevel(gameStatus.savedProperties.quality, true);
    	
    	UpdateQualitySettings();
    }
    
    /// <summary>
    /// On button click from - change the quality settings
    /// </summary>
    public void SetLowQuality()
    {
    	gameStatus.savedProperties.quality = 0;
    	QualitySettings.SetQualityLevel(gameStatus.savedProperties.quality, true);
    	
    	UpdateQualitySettings();
    }
    
    /// <summary>
    /// Updates the quality settings
    /// </summary>
    private void UpdateQualitySettings()
    {
    	// Only the button whose index equals the saved quality level gets the highlighted sprite.
    	for (int i = 0; i < qualityButtons.Length; i ++)
    	{
    		if (i == gameStatus.savedProperties.quality)
    		{
    				qualityButtons[i].sprite = highTexture;
    		}else
    		{
    				qualityButtons[i].sprite = lowTexture;
    		}
    	}
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        if(languageChanged)
        {
            // The analytics event is sent only once per visit to this screen, no matter how many
            // times the language was changed.
            GA.API.Design.NewEvent("LanguageChanged:" + TextManager.currentLanguage);
        }

        RemoveEvents();
        // Settings are saved only when the screen is destroyed. Volume, language and quality
        // changes are held in memory until then.
        gameStatus.SaveGameStatus();
    }

}

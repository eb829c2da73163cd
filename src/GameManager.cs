using UnityEngine;

/// <summary>
/// This is the main singelton class
/// Example of how to add a class there  public ISave<SavedProperties> saveManager {get;set;}
/// Then from another class write Singleton<GameManager>.Instance.saveManger = ...
/// 
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public static bool useSlowMotion;
	//used to turn on/off slow motion
	public static bool slowEnvironment;
	//used to slow down environment
	public bool muteSound;
	//don't play music or sound fx
	public static bool useCameraMotion = false;
	//camera has rotating motion
	private bool showCinematic;
	//show the intro scene
	public bool onScreenDebug;
	//write debug text on screen
	public bool clearData;
	//erase all data by reseting the save file
	public bool cloudSave;
	//use cloud data or local data
	public bool multilanguage;
	//use the multilanguage plugin or local implementation
	public bool showLogo;
	//show a spash screen
	public bool showVideo;
	//play a video on startup
	public bool showTitleScreen;
	//show first difficulty popup screen
	public SceneNames titleScreenScene;
	//title scren scene must load after all properties are initialised from database
	public GameObject logo;
	public MenuInterfaces menuToLoad;
	public bool amazon;
	
	//The possible loading directions. Default is top to bottom
	internal LoadingDirection defaultDirection = LoadingDirection.TopToBottom;
	public static string url;
	
	private ISave<SavedProperties> saveManger;
	//game save manager
	private ICloudSave<SavedProperties> cloudSaveManager;
	//cloud save manager
	private IMultilanguage textManager;
	//multilanguage manager
	private IAds advertisementManager;
	//advertisement manager
	private ILogo logoManager;
	//logo manager
	private IVideo videoManager;
	//video manager
	private ILoader assetsLoader;
	//asset loader manager
	private ITweenAnimation tweenAnimationManager;
	//animation manager
	private IInput inputManager;
	//input manager
	private ISound soundManager;
	//sound manager
	private IMenuController menuController;
	//menu manager
	private GameStatus gameStatus;
	private FbFunctions fbFunctions;
	
	private bool useCloudSave;
	private bool useMultilanguage;
	internal bool useAds;
	private bool useLogo;
	private bool useVideo;
	
	private bool saveLoaded;
	private bool languageLoaded;
	private bool adClosed;
	private bool logoClosed;
	private bool videoClosed;
	
	private MenuInterfaces interfaceToLoad;
	
	public static bool firstRun;
	
	void Start ()
	{	
		try{
			url = Application.absoluteURL.Split('/')[2].Replace("www.",string.Empty);
		}catch{
			url = Application.absoluteURL;
		}
		
		// Time.timeScale is reset to 1 in case an earlier scene left it slowed down or paused.
		Time.timeScale = 1f;
		// The manager has to outlive scene loads, because Update drives the move from the logo to
		// the title or intro scene.
		DontDestroyOnLoad (gameObject);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		#region debug messages
		//if we want to write the output on the screen settings-> onScreenDebug
		DebugMessages.printToScreen = onScreenDebug;
		// The DebugMessages component is only added when on-screen output is wanted; printToScreen
		// is set before this either way.
		if (onScreenDebug)
			gameObject.AddComponent<DebugMessages> ();
		#endregion debug messages

		// The use flags are copied before any manager is set, because StartGameManager checks them
		// against the managers that have been set.
		SetGameManagerProperties (cloudSave, multilanguage, showLogo, showVideo);
		
		#region manager setup
		//if we want to use cloud or local save
		if (cloudSave)
			SetCloudSaveManager (new CloudSaveManager ());
		//if we want multilanguage support
		if (multilanguage)
			SetTextManager (new TextManager ());
		//if we want to show a logo at startup
		if (showLogo)
			SetLogoManger (gameObject.AddComponent<LogoManager> ());
		//if we want to show a video at startup 
		if (showVideo)
			SetVideoManager (gameObject.AddComponent<VideoManager> ());

		// Saved data is wiped before the save manager is created, so the load that follows starts
		// from an empty store.
		if (clearData) {
			Debug.Log ("DELETE SAVE");
			PlayerPrefs.DeleteAll ();//clear all saved data
		}
		fbFunctions = gameObject.AddComponent<FbFunctions>();
		//standard implementations
		SetSaveManager (new SaveManager ());
		SetAssetLoader (gameObject.AddComponent<AssetsLoaderManager> ());
		SetTweenAnimation (new TweenManager ());
		SetInputManager (gameObject.AddComponent<InputManager> ());
		// This always replaces any TextManager set above, so the text manager is never null even
		// when multilanguage is off.
		SetTextManager (new TextManager ());//init text manager even if we don't want multilanguage
		SetSoundManager (gameObject.AddComponent<SoundManager> ());
		#endregion manager setup
		
		// The language file is read before StartGameManager, because SetCurrentLanguage works on
		// text that has already been loaded.
		textManager.ReadXML ("GameTextXML");
		//read language XML file
		
		StartGameManager ();
	}
	
	void OnEneble ()
	{
	}

	void OnDisable ()
	{
		//DECONECT EVENTS
		try{
			// These are unsubscribed in order, and a null manager throws inside the try. Any
			// handlers listed after the first null one then stay attached.
			saveManger.onLoadingDone -= LocalLoadingIsDone;
			cloudSaveManager.onCloudLoadingDone -= CloudLoadingIsDone;
			advertisementManager.onFullScreenAdClosed -= FullScreenAdIsClosed;
			logoManager.onLogoAnimationComplete -= LogoAnimationIsComplete;
			videoManager.onVideoComplete -= VideoIsComplete;
		}catch{}

	}
	public void SetGameManagerProperties (bool _useCloudSave, bool _useMultilanguage, bool _useLogo, bool _useVideo)
	{
		useCloudSave = _useCloudSave;
		useMultilanguage = _useMultilanguage;
		useLogo = _useLogo;
		useVideo = _useVideo;
		
	}

	//SETTERS AND GETTERS METHODS

	//save
	public void SetSaveManager (ISave<SavedProperties> _saveManager)
	{
		saveManger = _saveManager;
	}
	
	public ISave<SavedProperties> GetSaveManager ()
	{
		return saveManger;
	}
	
	//asset loader
	public void SetAssetLoader (ILoader _assetLoader)
	{
		assetsLoader = _assetLoader;
	}
	
	public ILoader GetAssetLoader ()
	{
		if (assetsLoader == null) {
			Debug.Log (this + "assetsLoader is null");
		}
		
		return assetsLoader;
	}
	//tween animator
	public void SetTweenAnimation (ITweenAnimation _tweenAnimation)
	{
		tweenAnimationManager = _tweenAnimation;
	}
	
	public ITweenAnimation GetTweenAnimationManager ()
	{
		if (tweenAnimationManager == null) {
			Debug.Log (this + "tweenAnimationManager is null");
		}
		
		return tweenAnimationManager;
	}
	
	//cloud save
	public void SetCloudSaveManager (ICloudSave<SavedProperties> _saveManager)
	{
		cloudSaveManager = _saveManager;
	}
	
	public ICloudSave<SavedProperties> GetCloudSaveManager ()
	{
		if (cloudSaveManager == null) {
			Debug.Log (this + "cloudSaveManager is null");	
		} else {Debug.Log (this + "cloudSaveManager is valid");}
		return cloudSaveManager;
	}
	
	//text manager
	public void SetTextManager (IMultilanguage _textManager)
	{
		textManager = _textManager;
	}

	public IMultilanguage GetTextmanager ()
	{
		return textManager;
	}

	//ad manager
	public void SetAdsManager (IAds _adsManager)
	{
		advertisementManager = _adsManager;
	}
	
	public IAds GetAdsManager ()
	{
		if (advertisementManager == null) {
			Debug.Log (this + "advertisementManager is null");	
		} else {Debug.Log (this + "advertisementManager is valid");}
		return advertisementManager;
	}
	
	//flalsh logo
	public void SetLogoManger (ILogo _logoManager)
	{
		logoManager = _logoManager;
	}
	
	public ILogo GetLogoManager ()
	{
		if (logoManager == null) {
			Debug.Log (this + "logoManager is null");
		}

		return logoManager;
	}
	
	//vidoe manager
	public void SetVideoManager (IVideo _videoManager)
	{
		videoManager = _videoManager;
	}
	
	public IVideo GetVideoManager ()
	{
		if (videoManager == null) {
			Debug.Log (this + "videoManager is null");	
		} else {Debug.Log (this + "logoManager is valid");}
		return videoManager;
	}
	
	//input manager
	public void SetInputManager (IInput _inputManager)
	{
		inputManager = _inputManager;
	}
	public IInput GetInputManager ()
	{
		if (inputManager == null) {
			Debug.Log (this + "inputManager is null");
		}
		return inputManager;
	}

	//sound manager
	public void SetSoundManager (ISound _soundManager)
	{
		soundManager = _soundManager;
	}
	
	public ISound GetSoundManager ()
	{
		if (soundManager == null) {
			Debug.Log (this + "soundManager is null");
		}
		return soundManager;
	}
	public void SetMenuManager (IMenuController _menuController)
	{
		menuController = _menuController;
	}
	
	public IMenuController GetMenuManager ()
	{
		if (menuController == null) {
			Debug.Log (this + "menuController is null");	
		}
		return menuController;
	}

	public FbFunctions GetFbFunctions()
	{
		return fbFunctions;
	}
	
	//game status
	public void SetGameStatus (GameStatus _gameStatus)
	{
		gameStatus = _gameStatus;
	}
	
	public GameStatus GetGameStatus ()
	{
		return gameStatus;
	}

	
	//initiate everything
	public void StartGameManager ()
	{
		//check if everything is alright before we start the game
		if (saveManger == null)
			Debug.LogError (this + " A valid implementation of ISave has not been set. \nPlease use SetGameManagerProperties to set one");
		if (assetsLoader == null)
			Debug.LogError (this + " A valid implementation of ILoader has not been set. \nPlease use SetGameManagerProperties to set one");
		// These checks only log errors. Startup goes on, so a missing manager shows up later as a
		// null reference.
		if (useCloudSave && cloudSaveManager == null)
			Debug.LogError (this + " A valid implementation of IcloudSave has not been set. \nPlease use SetCloudSaveManager(ICloudSave<int> _saveManager) to set one");
		if (useMultilanguage && textManager == null)
			Debug.LogError (this + " A valid implementation of IMultilanguage has not been set. \nPlease use SetTextManager(IMultilanguage _textManager) to set one");
		if (useLogo && logoManager == null)
			Debug.LogError (this + " A valid implementation of ILogo has not been set. \nPlease use SetLogoManger(ILogo _logoManager) to set one");
		if (useVideo && videoManager == null)
			Debug.LogError (this + " A valid implementation of IVideo has not been set. \nPlease use SetVideoManager(IVideo _videoManager) to set one");

		DebugMessages.Write ("Start game manager");

		//load first save game; if we use cloud save load cloud save else load local save
		//create the instance state at startup from the local save while the cloud has not answered
		if (useCloudSave)
			LoadCloudData ();
		if (gameStatus == null)
			LoadLocalData ();


		useAds = gameStatus.savedProperties.showAds;
		
		if (useAds){
			// This needs a scene object named "AdmobAdAgent" with an AdvertisementManager
			// component. Without one, this throws and the rest of startup is skipped.
			SetAdsManager (GameObject.Find ("AdmobAdAgent").GetComponent<AdvertisementManager> ());
		}

		if(!muteSound){
			// Muted sound still initialises the sound manager, only with both volumes at 0, so
			// callers can use it without a null check.
			soundManager.InitializeSoundManager (CameraManagerGlobal.guiCamera.gameObject, gameStatus.savedProperties.fxVolume, gameStatus.savedProperties.musicVolume, gameObject.GetComponent<AllSounds> ());
		}else{
			soundManager.InitializeSoundManager (CameraManagerGlobal.guiCamera.gameObject, 0f, 0f, gameObject.GetComponent<AllSounds> ());
		}
		
		if (useMultilanguage) {
			SetCurrentLanguage ();
			//detects device language on first run
		} else
			//if we don't use multilanguage flag language as loaded
			languageLoaded = true;
		//save current quality: 0 = low, 1 = high
		SetCurrentQuality ();
		// ShowDeveloperLogo must run last, because its completion event starts the ad and scene
		// chain in Update.
		InstantiateGamePlugins ();
		if (useLogo)
			ShowDeveloperLogo ();
		else
			//without a logo the ad and scene chain starts at once
			logoClosed = true;
	}
	
	public void SetInterfaceToLoad (MenuInterfaces _interfaceToLoad)
	{
		interfaceToLoad = _interfaceToLoad;
	}
	
	public MenuInterfaces GetInterfaceToLoad ()
	{
		return interfaceToLoad;
	}

	private void AdClosed ()
	{
		advertisementManager.onFullScreenAdClosed -= AdClosed;
		adClosed = true;
		// videoClosed is set here, so closing the ad goes straight to scene selection in Update.
		// No intro video is played on this path.
		videoClosed = true;
		advertisementManager.LoadInterstitialAd(AdsSettings.interstitialEndLevel);
	}

	//called every frame it shows the video after the banner ad has finished
	//the developer logo splash screen
	//afterthat it loads the title screen scene
	//after that it shows other gui messages if needed
	void Update ()
	{
		// Each stage flag is cleared as soon as it is read, so a stage runs only once per event.
		// Even though Update runs every frame, an event that fires again repeats the stage.
		if (logoClosed) {
			logoClosed = false;
			if (useAds) {
				// With the amazon flag, no full-screen ad is shown. The ad is disabled and the
				// chain moves on as if it had closed.
				if(amazon){
					adClosed = true;
					videoClosed = true;
					AdmobAd.Instance().DisableAd();
				}else{
					Debug.Log ("SHOW FULL SCREEN AD");
					// The ad is shown with the preloader id and a time value of 10. Both
					// FullScreenAdIsClosed and AdClosed listen for its close.
					ShowFullScreenAd (AdsSettings.bannerPreloader, 10f);
					advertisementManager.onFullScreenAdClosed += AdClosed;
				}
			} else {
				adClosed = true;
				videoClosed = true;
			}

		}

		if (videoClosed) {
			videoClosed = false;
			if (showTitleScreen) {
			DebugMessages.Write("Show Title Screen");
				// The intro plays only while the saved showCinematic flag is true. The flag is
				// cleared in memory before the scene loads, and it stays cleared only if the
				// status is saved later.
				showCinematic = gameStatus.savedProperties.showCinematic;

				if (showCinematic) {
					try{
						// This keeps the first two dot-separated parts of the OS string. A string
						// with no dot throws inside the try, and no event is sent.
						string os= SystemInfo.operatingSystem.Split('.')[0]+"."+SystemInfo.operatingSystem.Split('.')[1];
						DebugMessages.Write(os);
						GA.API.Design.NewEvent("OS:"+os);
					}catch{}
					gameStatus.savedProperties.showCinematic = false;
	
					// The intro is loaded straight away, without the asset loader and its loading
					// direction, unlike the title scene.
					Application.LoadLevel(SceneNames.IntroCinematic.ToString());
				} else
					assetsLoader.LoadNewScene (titleScreenScene.ToString(), true, LoadingDirection.Default);
				// The menu to open is stored after the load call, so whoever handles the loaded
				// scene reads it through GetInterfaceToLoad.
				SetInterfaceToLoad(menuToLoad);
			} else {
				//this is when the game starts in another scene instead of title screen after the logo and the video
				Debug.Log ("NOT FIRST SCENE");
				// This one-second delay gives the current scene time to start before the fake
				// loaded event is raised.
				Invoke("StartFromAnotherScene",1f);
				
			}
		}
	}
	void OnUserLoggedIn()
	{

	}
	//if game does not start with title screen simulate an event loaded to show other guiMessages
	void StartFromAnotherScene ()
	{
		// A null argument stands for "no particular interface", so listeners for the loaded event
		// run as if a scene had finished loading.
		assetsLoader.TriggerInterfaceWasLoadedEvent (null);
	}
	
	#region instantiate
	private void ShowIntroVideo ()
	{
		videoManager.onVideoComplete += VideoIsComplete;
		videoManager.ShowVideo ();
		
	}
	
	private void ShowDeveloperLogo ()
	{
		// The logo prefab is created before the logo manager starts; only called when showLogo has
		// set a logo manager.
		Instantiate (logo);
		logoManager.onLogoAnimationComplete += LogoAnimationIsComplete;
		logoManager.ShowLogo ();
	}

	private void InstantiateGamePlugins ()
	{
		DebugMessages.Write ("Instantiate game plugins");
		// A null argument is passed on to Unibill's Initialise as it is.
		Unibiller.Initialise(null);


	}
	
	private void ShowFullScreenAd (string id, float time)
	{
		advertisementManager.onFullScreenAdClosed += FullScreenAdIsClosed;
		advertisementManager.ShowFullScreenAd (id, time);
	}
	
	#endregion
	private void SetCurrentLanguage ()
	{
		// -1 marks a language that has not been detected yet. It is only detected on first run and
		// then stored in saved properties.
		if (gameStatus.savedProperties.language == -1) {
			gameStatus.savedProperties.language = (int)LanguageDetection.GetDeviceLanguage ();
			GA.API.Design.NewEvent("LanguageDetected:"+(SuportedLanguages)gameStatus.savedProperties.language);
		}
		textManager.SetCurrentLanguage ((SuportedLanguages)gameStatus.savedProperties.language);
		
	}
	
	private void SetCurrentQuality ()
	{
		// -1 marks quality as not detected yet. It is then set once, from the GPU check, to 1
		// (high) or 0 (low).
		if (gameStatus.savedProperties.quality == -1) {
			if (DeviceChecking.GPUCapability ()) {
				DebugMessages.Write ("HIGH QUALITY");
				gameStatus.savedProperties.quality = 1;
				GA.API.Design.NewEvent("QualityDetected:High");
			} else {
				DebugMessages.Write ("LOW QUALITY");
				gameStatus.savedProperties.quality = 0;
				GA.API.Design.NewEvent("QualityDetected:Low");
			}
		}
		DebugMessages.Write ("QUALITY: " + gameStatus.savedProperties.quality);
		//sets level of texture quality
		QualitySettings.SetQualityLevel (gameStatus.savedProperties.quality, true);
	}

	/// <summary>
	/// This only subscribes to the event and does not load anything or create gameStatus itself.
	/// </summary>
	private void LoadCloudData ()
	{
		//notified about load status
		cloudSaveManager.onCloudLoadingDone += CloudLoadingIsDone;
	}
	
	private void LoadLocalData ()
	{
		// The handler is attached before Load is called, so a completion event raised during Load
		// is not missed.
		saveManger.onLoadingDone += LocalLoadingIsDone;
		
		SetGameStatus (new GameStatus ());
		gameStatus.LoadGameStatus (saveManger.Load ());
	}
	private void VideoIsComplete ()
	{
		//closed event received
		DebugMessages.Write ("Video closed event received ");
		videoClosed = true;
		videoManager.onVideoComplete -= VideoIsComplete;
		// The reference is cleared after the handler is removed and the video destroyed. Later
		// calls on the manager would then throw instead of reaching a destroyed object.
		videoManager.DestroyVideo ();
		videoManager = null;
	}
	
	private void LogoAnimationIsComplete ()
	{
		//closed event received
		DebugMessages.Write ("Logo closed event received ");
		logoClosed = true;
		logoManager.onLogoAnimationComplete -= LogoAnimationIsComplete;
		logoManager.DestroyLogo ();
		logoManager = null;
	}
	
	private void FullScreenAdIsClosed ()
	{
		//closed event received
		DebugMessages.Write ("Ad closed event received ");
		advertisementManager.onFullScreenAdClosed -= FullScreenAdIsClosed;
		adClosed = true;
	}
	
	private void LanguageSetIsDone (LanguageMessages error)
	{
		DebugMessages.Write ("Language set event received ->" + error);
		languageLoaded = true;
	}
	
	private void CloudLoadingIsDone (LoadMessages error)
	{
		
		// Any cloud result other than SAVE_LOADED_WELL falls back to local data.
		cloudSaveManager.onCloudLoadingDone -= CloudLoadingIsDone;
		DebugMessages.Write ("cloud load event received-> " + error);
		if (error == LoadMessages.SAVE_LOADED_WELL)
			saveLoaded = true;
		else
			LoadLocalData ();
	}
	
	private void LocalLoadingIsDone (LoadMessages error)
	{
		saveManger.onLoadingDone -= LocalLoadingIsDone;
		DebugMessages.Write ("load event received-> " + error);
		// Any other result leaves saveLoaded false and does not retry.
		if (error == LoadMessages.SAVE_LOADED_WELL) {
			saveLoaded = true;
		}
	}

	private void OnGUI ()
	{
	}
	
	
}

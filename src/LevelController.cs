using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Runs a level scene: sets up the car "Truck", its input and the in-game interface, counts the
/// level time, pauses and resumes, and opens the end screens (finish, out of time, game over).
/// </summary>
public class LevelController : Singleton<LevelController>
{
	public const string inGameInterfacePrefab = "Interfaces/InGameInterface";
	public const string gameOverPrefab = "Interfaces/GameOverInterface";
	public const string timeCounterPrefab = "Interfaces/TimeCounter";

	public static int coinsLocal;		// coins picked up in this run
	public static int xpLocal;			// experience gained in this run
	public static float carLife;		// 0 to 100
	public static event Action<GenericCar> onCarScriptChanged;

	public float levelTime = 60f;		// seconds to reach the finish
	public float continueTime = 30f;	// seconds given back by Continue on the out of time popup
	public float counterTime = 3f;		// seconds counted before the game resumes

	public GameObject inGameInterfaceGo;
	public TutorialManager tutorialManager;

	private GameStatus gameStatus;
	private ILoader assetsLoader;
	private GenericCar car;
	private TimeManager timeManager;
	private CurrentLevelProperties oldLevelProperties = new CurrentLevelProperties();
	private GameObject timeCounter;
	private bool outOfTimeOpen;
	private bool levelEnded;

	void Start()
	{
		// A restart from a paused game comes here with the time still stopped.
		Time.timeScale = 1;
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader();
		gameStatus.gameDone = false;
		// Each play counts towards the rate popup (level select offers it at 5 and 25).
		gameStatus.savedProperties.currentNumber++;
		// Restart reloads this scene by name (Level1 too).
		GameStatus.currentLevel = Application.loadedLevelName;
		CurrentLevelProperties level = gameStatus.GetCurretnLevelProperties();
		oldLevelProperties.currentPack = level.currentPack;
		oldLevelProperties.currentWorld = level.currentWorld;
		oldLevelProperties.currentLevel = level.currentLevel;

		carLife = 100;
		timeManager = new TimeManager(levelTime);
		GameObject truck = GameObject.Find("Truck");
		car = truck.GetComponent<GenericCar>();
		if (onCarScriptChanged != null)
			onCarScriptChanged(car);
		tutorialManager = new TutorialManager(car.GetPlayerInput());
		truck.GetComponent<PlayerInputView>().InitiatePlayerInput(car.GetPlayerInput());

		inGameInterfaceGo = Instantiate(Resources.Load(inGameInterfacePrefab)) as GameObject;

		// The level's story shows on its first play.
		if (!gameStatus.IsFirstPlay(level))
		{
			gameStatus.SetFirstPlay(level);
			assetsLoader.LoadPopup(PopupNames.LevelStory_Popup.ToString(), inGameInterfaceGo);
		}

		// The car comes out as the truck; the end of its animation lets the player transform.
		car.GetTransformController().StartTransform((int)CarTransforms.Truck);
	}

	void Update()
	{
		if (!levelEnded)
			timeManager.UpdateTime(Time.deltaTime);
	}

	public ICar GetPlayerController()
	{
		return car;
	}

	public TimeManager GetTimeManager()
	{
		return timeManager;
	}

	public TransformController GetTransformController()
	{
		return car.GetTransformController();
	}

	// The level as it was before the finish moved the current level on.
	public CurrentLevelProperties GetOldLevelProperties()
	{
		return oldLevelProperties;
	}

	public void PauseGame()
	{
		Time.timeScale = 0;
	}

	// Shows the time counter and resumes when it has counted down (in real time).
	public void ResumeGameWithCounter()
	{
		if (timeCounter != null)
			return;
		timeCounter = Instantiate(Resources.Load(timeCounterPrefab)) as GameObject;
		StartCoroutine(CountToResume());
	}

	private IEnumerator CountToResume()
	{
		TextMesh counterText = timeCounter.GetComponentInChildren<TextMesh>();
		float started = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - started < counterTime)
		{
			counterText.text = Mathf.CeilToInt(counterTime - (Time.realtimeSinceStartup - started)).ToString();
			yield return null;
		}
		Destroy(timeCounter);
		timeCounter = null;
		Time.timeScale = 1;
	}

	public void ResumeWithScale()
	{
		Time.timeScale = 1;
	}

	// Called every frame while the time is out: the continue popup opens once.
	public void OutOfTime()
	{
		if (outOfTimeOpen || levelEnded)
			return;
		outOfTimeOpen = true;
		PauseGame();
		assetsLoader.LoadPopup(PopupNames.LevelFailedContinue_Popup.ToString(), inGameInterfaceGo);
	}

	// Continue (paid or after the video): time is given back and the game goes on.
	public void ResumeOutOfTime()
	{
		timeManager.UpdateTime(-continueTime);
		outOfTimeOpen = false;
		Time.timeScale = 1;
	}

	/// <summary>
	/// Finish reached: the run's coins and experience, the level's time and remaining coins are
	/// saved, the next level is unlocked, and the level completed popup opens (after the last
	/// pack, the final story).
	/// </summary>
	public void LevelCompleted()
	{
		if (levelEnded)
			return;
		levelEnded = true;
		car.enabled = false;

		Level level = gameStatus.GetLevel(oldLevelProperties.currentPack, oldLevelProperties.currentWorld, oldLevelProperties.currentLevel);
		if (level.levelTime == 0 || timeManager.GetElapsedTime() < level.levelTime)
			level.levelTime = timeManager.GetElapsedTime();
		car.SaveRemainingCoins();
		gameStatus.AddTotalCoins(coinsLocal);
		gameStatus.AddTotalXP(xpLocal);
		gameStatus.UnlockNextLevel();
		gameStatus.SaveGameStatus();

		if (gameStatus.gameDone)
			assetsLoader.LoadPopup(PopupNames.StoryTellingLevel_Popup.ToString(), inGameInterfaceGo);
		else
			assetsLoader.LoadPopup(PopupNames.LevelCompleted_Popup.ToString(), inGameInterfaceGo);
	}

	// After the final story: the game completed popup; otherwise the menu's level select, as the
	// pause menu's Menu does, which opens on the next playable level.
	public void LoadNextGameScene()
	{
		if (gameStatus.gameDone)
		{
			// Its Restart replays this level.
			gameStatus.SetCurrentLevel(oldLevelProperties.currentPack, oldLevelProperties.currentWorld, oldLevelProperties.currentLevel);
			assetsLoader.LoadPopup(PopupNames.GameCompleted_Popup.ToString(), inGameInterfaceGo);
			return;
		}
		Time.timeScale = 1;
		Singleton<GameManager>.Instance.SetInterfaceToLoad(MenuInterfaces.LevelSelect);
		assetsLoader.LoadNewScene(SceneNames.Garage_Small.ToString(), true, LoadingDirection.Default);
	}

	// Life at 0: the car stops, the interface goes and the game over view comes.
	public void GameOver()
	{
		if (levelEnded)
			return;
		levelEnded = true;
		car.enabled = false;
		inGameInterfaceGo.GetComponent<InGameInterfaceView>().DisableGenericInterfaceView();
		inGameInterfaceGo.SetActive(false);
		Instantiate(Resources.Load(gameOverPrefab));
	}

	public void ShowFireArrow()
	{
		tutorialManager.ShowGunTutorial(inGameInterfaceGo);
	}

	public void ChopperTutorial()
	{
		tutorialManager.ShowChopperTutorial(inGameInterfaceGo);
	}
}

// Stand-in for the engine's level scenes and in-game prefabs (HUD, game over, time counter, fire
// arrow, the in-game popups). Only what the scripts use; art is blank.
using UnityEngine;

public static class InGameScenes
{
	public static void Register ()
	{
		Host.RegisterScene (SceneNames.Level1.ToString (), BuildLevel);
		for (int p = 0; p < 5; p++)
			for (int w = 0; w < 3; w++)
				for (int l = 0; l < 5; l++)
					Host.RegisterScene ("Pack" + p + "_World" + w + "_Level" + l, BuildLevel);

		Host.RegisterPrefab (LevelController.inGameInterfacePrefab, BuildInGameInterface);
		Host.RegisterPrefab (LevelController.gameOverPrefab, BuildGameOver);
		Host.RegisterPrefab (LevelController.timeCounterPrefab, root => SceneStandIns.Text (root, "CounterText", "3"));
		// The fire arrow is an empty object; TutorialManager only places it on the fire button and
		// destroys it.
		Host.RegisterPrefab (TutorialManager.fireArrowPrefab, root => { });
		Host.RegisterPrefab ("Popups/" + PopupNames.InGameMenu_Popup, BuildInGameMenu);
		Host.RegisterPrefab ("Popups/" + PopupNames.LevelFailedContinue_Popup, BuildOutOfTime);
		Host.RegisterPrefab ("Popups/" + PopupNames.LevelCompleted_Popup, BuildLevelCompleted);
		Host.RegisterPrefab ("Popups/" + PopupNames.GameCompleted_Popup, BuildGameCompleted);
		Host.RegisterPrefab ("Popups/" + PopupNames.StoryTellingLevel_Popup, BuildFinalStory);
		Host.RegisterPrefab ("Popups/" + PopupNames.LevelStory_Popup, BuildLevelStory);
		Host.RegisterPrefab ("Popups/" + PopupNames.Tutorial_Popup, BuildTutorial);
		Host.RegisterPrefab ("Popups/" + PopupNames.TutorialHeli_Popup, BuildTutorial);
	}

	// Every level: the GUI camera, the truck, the level controller and a row of triggers along the road.
	static void BuildLevel ()
	{
		GameObject camera = SceneStandIns.Child (null, "GUICamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraManagerGlobal> ();

		GameObject truck = SceneStandIns.Child (null, "Truck");
		truck.AddComponent<BoxCollider> ();
		truck.AddComponent<TransformController> ();
		truck.AddComponent<GenericCar> ();
		truck.AddComponent<PlayerInputView> ();

		LevelController level = SceneStandIns.Child (null, "LevelController").AddComponent<LevelController> ();
		level.levelTime = 60;
		level.continueTime = 30;
		level.counterTime = 3;

		Trigger ("Coin1", Colectables.Coin.ToString (), 5);
		Trigger ("Coin2", Colectables.Coin.ToString (), 10);
		Trigger ("Coin3", Colectables.Coin.ToString (), 15);
		Trigger ("Artefact1", Colectables.Artefact.ToString (), 20);
		Trigger ("TimeBonus1", Colectables.TimeBonus.ToString (), 25);
		Trigger ("NextGun1", GenericCar.nextTransformTag + TransformMode.Gun, 30);
		Trigger ("Damage1", GenericCar.damageTag, 35);
		Trigger ("NextHelicopter1", GenericCar.nextTransformTag + TransformMode.Helicopter, 40);
		Trigger ("Finish", GenericCar.finishTag, 50);
	}

	static void Trigger (string name, string tag, float x)
	{
		GameObject go = SceneStandIns.Child (null, name);
		go.tag = tag;
		go.transform.position = new Vector3 (x, 0, 0);
		go.AddComponent<BoxCollider> ();
	}

	static void BuildInGameInterface (GameObject root)
	{
		root.AddComponent<InGameInterfaceView> ();
		InGameInterfaceController controller = root.AddComponent<InGameInterfaceController> ();
		SceneStandIns.Text (root, "HealthText", "100");
		SceneStandIns.Text (root, "CoinsText", "0");
		SceneStandIns.Text (root, "TimeText", "00:00");
		SceneStandIns.Text (root, "XPText", "0");
		SceneStandIns.Text (root, "LevelNameText");
		SceneStandIns.Child (root, "Health_Bar");
		controller.damageIndicator = SceneStandIns.Child (root, "DamageIndicator");
		controller.damageIndicator.SetActive (false);

		string[] forms = { "Gun", "Drill", "Helicopter" };
		controller.buttons = new GameObject[3];
		controller.buttonIcons = new GameObject[3];
		controller.lightIcons = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject button = SceneStandIns.Button (root, forms [i] + "Button");
			button.AddComponent<ScaleTransformButton> ();
			controller.buttons [i] = button;
			controller.buttonIcons [i] = SceneStandIns.Child (button, "Icon");
			controller.buttonIcons [i].AddComponent<SpriteRenderer> ().sprite = new Sprite (forms [i]);
			controller.lightIcons [i] = SceneStandIns.Child (button, "Light");
			controller.lightIcons [i].AddComponent<SpriteRenderer> ().sprite = new Sprite (forms [i] + "Light");
		}
		string[] sprites = { "Truck", "Gun", "Drill", "Helicopter" };
		controller.buttonSprites = new Sprite[4];
		controller.lightSprites = new Sprite[4];
		for (int i = 0; i < 4; i++) {
			controller.buttonSprites [i] = new Sprite (sprites [i]);
			controller.lightSprites [i] = new Sprite (sprites [i] + "Light");
		}

		GameObject fire = SceneStandIns.Button (root, AllButtons.FireButton_InGameInterface.ToString ());
		controller.fireButtonIcon = SceneStandIns.Child (fire, "FireIcon").AddComponent<SpriteRenderer> ();
		controller.fireIcon = new Sprite ("Fire");
		controller.chopperIcon = new Sprite ("Chopper");
		controller.leftArrow = SceneStandIns.Button (root, AllButtons.BackButton_InGameInterface.ToString ());
		controller.rightArrow = SceneStandIns.Button (root, AllButtons.FrontButton_InGameInterface.ToString ());
		SceneStandIns.Button (root, AllButtons.AccelerationButton_InGameInterface.ToString ());
		SceneStandIns.Button (root, AllButtons.BrakeButton_InGameInterface.ToString ());
		SceneStandIns.Button (root, AllButtons.MenuButton_InGameInterface.ToString ());
	}

	static void BuildGameOver (GameObject root)
	{
		root.AddComponent<GameOverView> ();
		SceneStandIns.Button (root, AllButtons.RestartButton_GameOver.ToString ());
		SceneStandIns.Button (root, AllButtons.MainMenuButton_GameOver.ToString ());
	}

	static void BuildInGameMenu (GameObject root)
	{
		root.AddComponent<InGameMenuPopup> ();
		SceneStandIns.Button (root, AllButtons.ResumeButton_InGameMenuPopup.ToString ());
		SceneStandIns.Button (root, AllButtons.RestartButton_InGameMenuPopup.ToString ());
		SceneStandIns.Button (root, AllButtons.MenuButton_InGameMenuPopup.ToString ());
	}

	// The out of time popup shares the level completed popup's button names.
	static void BuildOutOfTime (GameObject root)
	{
		OutOfTimePopup popup = root.AddComponent<OutOfTimePopup> ();
		popup.continueText = SceneStandIns.Text (SceneStandIns.Button (root, AllButtons.ContinuetButton_InGameLevelCompletedPopup.ToString ()), "ContinueText", "CONTINUE");
		popup.explainText = SceneStandIns.Text (root, "ExplainText", "Continue for 30 coins");
		popup.videoText = SceneStandIns.Text (SceneStandIns.Button (root, AllButtons.WatchVideo_InGameLevelCompletedPopup.ToString ()), "VideoText", "VIDEO");
		popup.videoExplainText = SceneStandIns.Text (root, "VideoExplainText", "Watch a video to continue");
		SceneStandIns.Button (root, AllButtons.RestartButton_InGameLevelCompletedPopup.ToString ());
		SceneStandIns.Button (root, AllButtons.MenuButton_InGameLevelCompletedPopup.ToString ());
	}

	static void BuildLevelCompleted (GameObject root)
	{
		root.AddComponent<InGameLevelCompletedPopUp> ();
		SceneStandIns.Text (root, "ExperienceValueText");
		SceneStandIns.Text (root, "CoinsValueText");
		SceneStandIns.Text (root, "TotalCoinsValueText");
		SceneStandIns.Button (root, AllButtons.RestartButton_InGameLevelCompletedPopup.ToString ());
		SceneStandIns.Button (root, AllButtons.MenuButton_InGameLevelCompletedPopup.ToString ());
	}

	static void BuildGameCompleted (GameObject root)
	{
		root.AddComponent<InGameGameCompletedPopUp> ();
		SceneStandIns.Button (root, AllButtons.RestartButton_InGameGameCompletedPopup.ToString ());
		SceneStandIns.Button (root, AllButtons.MenuButton_InGameGameCompletedPopup.ToString ());
	}

	// The final story (a "Level" story popup types with the frame printer).
	static void BuildFinalStory (GameObject root)
	{
		root.AddComponent<StoryTellingPopup> ();
		SceneStandIns.Text (root, "StoryPopupText").gameObject.AddComponent<RetroPrinterScriptBasicUsingFrames> ();
		SceneStandIns.Button (root, AllButtons.CloseButton_StoryPopup.ToString ());
	}

	static void BuildLevelStory (GameObject root)
	{
		root.AddComponent<StoryTellingPopupLevel> ();
		SceneStandIns.Text (root, "PopupText").gameObject.AddComponent<RetroPrinterScriptBasic> ();
		SceneStandIns.Button (root, AllButtons.CloseButton_StoryPopup.ToString ());
	}

	static void BuildTutorial (GameObject root)
	{
		TutorialPopup popup = root.AddComponent<TutorialPopup> ();
		popup.storyText = SceneStandIns.Text (root, "TutorialText");
		popup.storyText.gameObject.AddComponent<RetroPrinterScriptBasicUsingFrames> ();
		SceneStandIns.Button (root, AllButtons.CloseButton_StoryPopup.ToString ());
	}
}

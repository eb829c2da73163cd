// Stand-in for the engine's menu scenes and prefabs: the menu scene (Garage_Small, TitleScreen),
// the intro cinematic scene, the developer logo, the title screen, settings, the reward and exit
// popups. Only what the scripts use; art is blank.
using System.Collections;
using UnityEngine;

public static class MenuScenes
{
	public static void Register ()
	{
		Host.RegisterScene (SceneNames.Garage_Small.ToString (), BuildMenuScene);
		Host.RegisterScene (SceneNames.TitleScreen.ToString (), BuildMenuScene);
		Host.RegisterScene (SceneNames.IntroCinematic.ToString (), BuildIntroCinematic);
		Host.RegisterPrefab ("Logo", BuildLogo);
		Host.RegisterPrefab ("MenuInterfaces/" + MenuInterfaces.TitleScreen, BuildTitleScreen);
		Host.RegisterPrefab ("MenuInterfaces/" + MenuInterfaces.Settings, BuildSettings);
		Host.RegisterPrefab ("Popups/Reward_PopUp", BuildRewardPopup);
		Host.RegisterPrefab ("Popups/" + PopupNames.ExitConfirmation_Popup, BuildExitConfirmation);
	}

	// the menu scene: GUI camera, menu controller, navigation bar, the logo and the menu car
	static void BuildMenuScene ()
	{
		GameObject camera = SceneStandIns.Child (null, "Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraManagerGlobal> ();
		SceneStandIns.Child (null, "Background");

		GameObject bar = SceneStandIns.Child (null, "NavigationBar");
		bar.AddComponent<NavigationBarScript> ();
		SceneStandIns.Text (bar, "ExperienceText");
		SceneStandIns.Text (bar, "CoinsText");
		SceneStandIns.Text (bar, "TruckNameText");
		SceneStandIns.Text (bar, "PathText");

		SceneStandIns.Animator (SceneStandIns.Child (null, "Logo_Trucksform_2"), "StartLogo", "Logo", "ReverseLogo", "LogoReverse");

		GameObject menu = SceneStandIns.Child (null, "MenuController");
		MenuController menuController = menu.AddComponent<MenuController> ();
		SceneStandIns.Animator (menu, AnimTriggers.StartIntro.ToString (), "Intro", AnimTriggers.StartIntroReverse.ToString (), "IntroReverse");
		menuController.navigationBar = bar;
		GameObject car = BuildMenuCar ();
		menuController.menuCarTransformManager = car.GetComponent<MenuCarTransformManager> ();
		menuController.truckUpgradesCheck = car.GetComponent<TruckUpgradesCheck> ();
	}

	// one child per vehicle with its upgrade parts, skins and a wheel; no Animator, so each
	// transform part lasts TransformController.animationTime
	static GameObject BuildMenuCar ()
	{
		GameObject car = SceneStandIns.Child (null, "MenuCar");
		for (int i = 0; i < 4; i++) {
			GameObject vehicle = SceneStandIns.Child (car, ((CarTransforms)i).ToString ());
			for (int upgrade = 0; upgrade < 3; upgrade++)
				SceneStandIns.Child (vehicle, "Upgrade_" + upgrade).AddComponent<MeshRenderer> ();
			for (int skin = 0; skin < 6; skin++)
				SceneStandIns.Child (vehicle, "Skin_" + skin);
			GameObject wheel = SceneStandIns.Child (vehicle, "Wheel");
			wheel.AddComponent<MeshRenderer> ();
			wheel.AddComponent<WheelComponentMenu> ();
		}
		car.AddComponent<TransformController> ();
		car.AddComponent<MenuCarTransformManager> ();
		car.AddComponent<TruckUpgradesCheck> ().colors = new Color[] { Color.red, new Color (1f, 0.8f, 0f), new Color (0f, 0.4f, 1f) };
		return car;
	}

	static void BuildIntroCinematic ()
	{
		GameObject camera = SceneStandIns.Child (null, "Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraManagerGlobal> ();
		camera.AddComponent<IntroCinematic> ();
	}

	// the developer logo with the first scene's preloader view
	static void BuildLogo (GameObject root)
	{
		root.AddComponent<PreloaderView> ();
		SceneStandIns.Button (root, AllButtons.MoreGamesButton.ToString ());
	}

	static void BuildTitleScreen (GameObject root)
	{
		root.AddComponent<TitleScreenController> ();
		SceneStandIns.Animator (root, "StartAnimation", "Start");
		Label (root, AllButtons.PlayButton_TitleScreen, "PLAY");
		Label (root, AllButtons.SettingsButton_TitleScreen, "SETTINGS");
		Label (root, AllButtons.BackButton_TitleScreen, "MORE GAMES");
		SceneStandIns.Button (root, AllButtons.CyneNorLogoButton.ToString ());
		SceneStandIns.Button (root, AllButtons.GooglePlayButton.ToString ());
	}

	// page 1: the volume sliders (active when the controller looks for them); page 2: quality
	// and language
	static void BuildSettings (GameObject root)
	{
		root.tag = TextIds.nameSettings_id.ToString ();
		SettingsController settings = root.AddComponent<SettingsController> ();
		SceneStandIns.Child (root, "BG");
		GameObject page1 = SceneStandIns.Child (root, "Page01");
		Slider (page1, "Music", 0.8f);
		Slider (page1, "Fx", -0.8f);
		GameObject page2 = SceneStandIns.Child (root, "Page02");
		settings.qualityButtons = new SpriteRenderer[] {
			SceneStandIns.Button (page2, AllButtons.QL1.ToString ()).AddComponent<SpriteRenderer> (),
			SceneStandIns.Button (page2, AllButtons.QL2.ToString ()).AddComponent<SpriteRenderer> ()
		};
		settings.lowTexture = new Sprite ("Settings_Quality_Off");
		settings.highTexture = new Sprite ("Settings_Quality_On");
		SceneStandIns.Button (page2, AllButtons.NextLanguage_Settings.ToString ());
		SceneStandIns.Button (root, AllButtons.NextPage_Settings.ToString ());
		SceneStandIns.Button (root, AllButtons.PreviousPage_Settings.ToString ());
		SceneStandIns.Button (root, AllButtons.BackButton_Menu.ToString ());
	}

	// a slider one unit long, centred on the screen's x; its bar grows to the right from its left end
	static void Slider (GameObject page, string name, float y)
	{
		GameObject slider = SceneStandIns.Button (page, name);
		slider.transform.localPosition = new Vector3 (0f, y, 0f);
		slider.AddComponent<Slider> ();
		SceneStandIns.Child (slider, "Settings_SliderBar").transform.localPosition = new Vector3 (-0.5f, 0f, 0f);
	}

	static void BuildRewardPopup (GameObject root)
	{
		RewardPopUp reward = root.AddComponent<RewardPopUp> ();
		reward.yesterday = SceneStandIns.Text (root, "YesterdayText");
		reward.today = SceneStandIns.Text (root, "TodayText");
		reward.tomorrow = SceneStandIns.Text (root, "TomorrowText");
	}

	static void BuildExitConfirmation (GameObject root)
	{
		root.AddComponent<ExitConfirmationPopup> ();
		SceneStandIns.Text (root, "ExitText", "EXIT GAME?");
		Label (root, AllButtons.YesButton_ConfirmationPopup, "YES");
		Label (root, AllButtons.NoButton_ConfirmationPopup, "NO");
	}

	static void Label (GameObject parent, AllButtons name, string text)
	{
		SceneStandIns.Button (parent, name.ToString ()).AddComponent<TextMesh> ().text = text;
	}
}

// Stand-in for the intro cinematic: it plays for its length, then loads the title scene as
// GameManager does (the menu to open is already set).
public class IntroCinematic : MonoBehaviour
{
	public float length = 2f;

	IEnumerator Start ()
	{
		yield return new WaitForSeconds (length);
		GameManager gameManager = Singleton<GameManager>.Instance;
		gameManager.GetAssetLoader ().LoadNewScene (gameManager.titleScreenScene.ToString (), true, LoadingDirection.Default);
	}
}

// Stand-in for the engine's level select prefabs: the round platform menu (packs, worlds, the level
// popup), the first pack's story popup and the rate popup. Only what SelectLevelController,
// SelectLevelView, LevelSelectObjects, StoryTellingPopup and RatePopup use; art is blank.
using UnityEngine;

public static class LevelSelectScenes
{
	const int packs = 5, worlds = 3, levels = 5;

	public static void Register ()
	{
		Host.RegisterPrefab ("MenuInterfaces/" + MenuInterfaces.LevelSelect, BuildLevelSelect);
		Host.RegisterPrefab ("Popups/" + PopupNames.StoryTelling_Popup, BuildStoryPopup);
		Host.RegisterPrefab ("Popups/" + PopupNames.Rate_Popup, BuildRatePopup);
	}

	static void BuildLevelSelect (GameObject root)
	{
		root.tag = TextIds.nameSelectLevel_id.ToString ();
		SelectLevelController controller = root.AddComponent<SelectLevelController> ();
		SceneStandIns.Child (root, "Camera").AddComponent<Camera> ();

		// The platform's controller enters on the packs; each turn-in lasts a second.
		GameObject platform = SceneStandIns.Child (root, "RoundPlatform");
		Animator animator = SceneStandIns.Animator (platform,
			AnimTriggers.StartReverseCylinder2.ToString (), "Platform_CylinderNo2",
			AnimTriggers.StartSelectedLevel.ToString (), "Platform_CylinderNo2_PopUp",
			AnimTriggers.Play.ToString (), "Platform_Play");
		animator.state = "Platform_Cylinder1";
		LevelSelectObjects objects = platform.AddComponent<LevelSelectObjects> ();

		GameObject cylinder1 = SceneStandIns.Child (platform, "Cylinder1ToRotate");
		objects.levelSelectPacks = new LevelSelectPack[packs];
		for (int i = 0; i < packs; i++) {
			LevelSelectPack pack = new LevelSelectPack ();
			GameObject button = Button (cylinder1, "Pack");
			pack.collider = button.GetComponent<Collider> ();
			pack.text = Text (button, "PackNumberText");
			pack.packText = Text (button, "PackText");
			pack.phaseNameText = Text (button, "PackPhaseText");
			pack.storyText = Text (button, "PackStoryText");
			objects.levelSelectPacks [i] = pack;
		}

		GameObject cylinder2 = SceneStandIns.Child (platform, "Cylinder2ToRotate");
		objects.levelSelectWorld = new LevelSelectWorld[worlds];
		for (int i = 0; i < worlds; i++) {
			LevelSelectWorld world = new LevelSelectWorld ();
			world.bg = Button (cylinder2, "World");
			world.titleText = Text (world.bg, "WorldTitleText");
			world.levels = new GameObject[levels];
			world.texts = new GameObject[levels];
			world.locked = new GameObject[levels];
			world.done = new GameObject[levels];
			world.selected = new GameObject[levels];
			for (int j = 0; j < levels; j++) {
				GameObject slot = SceneStandIns.Child (world.bg, "LevelSlot");
				world.levels [j] = Button (slot, "Level");
				world.texts [j] = Text (slot, "LevelNumberText");
				world.locked [j] = SceneStandIns.Child (slot, "LevelLocked");
				world.done [j] = SceneStandIns.Child (slot, "LevelDone");
				world.selected [j] = SceneStandIns.Child (slot, "LevelOpen");
			}
			objects.levelSelectWorld [i] = world;
		}

		// the level popup: number, best time, coins and the play button
		GameObject popup = SceneStandIns.Child (platform, "PopUpToRotate");
		Text (popup, "PackNameText");
		Text (popup, "LevelTimeText");
		Text (popup, "LevelCoinsText");
		Button (popup, "CurrentLevel");
		Button (platform, "RoundProjection");

		// the arrows hold the turn buttons; they are hidden on the level popup
		controller.arrow1 = SceneStandIns.Child (root, "Arrow1");
		controller.arrow2 = SceneStandIns.Child (root, "Arrow2");
		Button (controller.arrow1, AllButtons.PreviousWorldButton_LevelSelect.ToString ());
		Button (controller.arrow2, AllButtons.NextWorldButton_LevelSelect.ToString ());
		Button (root, AllButtons.BackButton_Menu.ToString ());
		Button (root, AllButtons.CyneNorLogoButton.ToString ());
		Button (root, AllButtons.MoreGamesButton.ToString ());
	}

	// the level select view raycasts on the "Buttons" layer; the platform tints their renderers
	static GameObject Button (GameObject parent, string name)
	{
		GameObject go = SceneStandIns.Button (parent, name);
		go.layer = LayerMask.NameToLayer ("Buttons");
		go.AddComponent<MeshRenderer> ();
		return go;
	}

	// the TextMesh brings its MeshRenderer
	static GameObject Text (GameObject parent, string name)
	{
		return SceneStandIns.Text (parent, name).gameObject;
	}

	static void BuildStoryPopup (GameObject root)
	{
		root.AddComponent<StoryTellingPopup> ();
		SceneStandIns.Text (root, "StoryPopupText").gameObject.AddComponent<RetroPrinterScriptBasic> ();
		SceneStandIns.Button (root, AllButtons.CloseButton_StoryPopup.ToString ());
	}

	static void BuildRatePopup (GameObject root)
	{
		RatePopup rate = root.AddComponent<RatePopup> ();
		rate.storyText = SceneStandIns.Text (root, "RateText");
		rate.storyText.gameObject.AddComponent<RetroPrinterScriptBasic> ();
		SceneStandIns.Button (root, AllButtons.RateButton_Upgrades.ToString ());
		SceneStandIns.Button (root, AllButtons.LaterButton_Upgrades.ToString ());
		SceneStandIns.Button (root, AllButtons.NeverButton_Upgrades.ToString ());
	}
}

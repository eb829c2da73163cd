/*
 * Drives whole games through the host: each test starts a fresh game, scripts frames, clicks,
 * keys, holds and hits through Play.Run, and then checks scene names, HUD texts, Time.timeScale
 * and the saved status. Level walks from the title to the first level's play, so every level test
 * calls it first; it starts the game that the singletons and Play.Status used afterwards belong
 * to. Open then jumps to another level the way level select would. TruckX and SpriteName read
 * scene objects by name and need a loaded level. The last test calls TimeManager directly, without
 * a game.
 */
using UnityEngine;
using Xunit;

// The level: HUD, driving, pick-ups, transforms, pause, out of time, finish and game over.
public class InGameTests
{
	// A fresh game: title -> Play -> Next (free upgrade popup closed) -> Next (pack story closed)
	// -> pack 1 -> level 1 -> play; the level's story (first play) is closed.
	static void Level ()
	{
		// The loop runs at most 3000 frames, stopping as soon as the title's Play button exists,
		// so a slow intro does not make the first scripted click miss.
		Play.Start ();
		for (int i = 0; i < 3000 && GameObject.Find ("PlayButton_TitleScreen") == null; i++)
			Host.Frame ();
		// Object names count from 1 while scene names count from 0: Pack_1 and Level_1 lead to the
		// scene Pack0_World0_Level0 checked next.
		Play.Run ("frames 300", "click PlayButton_TitleScreen", "frames 200", "click NextButton_Upgrades1", "frames 400",
			"click CloseButton_StoryPopup", "frames 60", "click NextButton_Upgrades2", "frames 300", "click CloseButton_StoryPopup",
			"frames 100", "click Pack_1", "frames 100", "click Level_1", "frames 100", "click CurrentLevel", "frames 5");
		Assert.Equal ("Pack0_World0_Level0", Host.loadedScene);
		// On a first play the level's story popup must be open at this point; the close click and
		// two frames then hand control to the car.
		Assert.NotNull (GameObject.Find (PopupNames.LevelStory_Popup.ToString ()));
		Play.Run ("click CloseButton_StoryPopup", "frames 2");
	}

	// another level, as level select opens it
	static void Open (int pack, int world, int level)
	{
		// Both the status's current level and the static scene name are set before loading; for
		// example, Open(4, 2, 4) loads Pack4_World2_Level4.
		Play.Status.SetCurrentLevel (pack, world, level);
		GameStatus.currentLevel = "Pack" + pack + "_World" + world + "_Level" + level;
		Singleton<GameManager>.Instance.GetAssetLoader ().LoadNewScene (GameStatus.currentLevel, true, LoadingDirection.Default);
		Play.Run ("frames 5", "click CloseButton_StoryPopup", "frames 2");
	}

	/// <summary>
	/// Find gives null when no object is named Truck, and reading transform then throws, so use
	/// this only while a level is loaded.
	/// </summary>
	static float TruckX { get { return GameObject.Find ("Truck").transform.position.x; } }

	static string SpriteName (string path)
	{
		Sprite sprite = GameObject.Find (path).GetComponent<SpriteRenderer> ().sprite;
		// A renderer with no sprite gives null rather than throwing.
		return sprite == null ? null : sprite.name;
	}

	[Fact]
	public void ArrowKeysAndScreenButtonsDriveTheCar ()
	{
		Level ();
		Assert.Equal ("Pack1_World1_Level1", Play.Text ("LevelNameText"));
		// Holding UpArrow for 60 frames puts the truck between x 5.5 and 6.5.
		Play.Run ("hold UpArrow 60");
		Assert.InRange (TruckX, 5.5f, 6.5f);
		// Thirty frames of DownArrow move it back by about 3, to between 2.5 and 3.5.
		Play.Run ("hold DownArrow 30");
		Assert.InRange (TruckX, 2.5f, 3.5f);
		float x = TruckX;
		// The click presses and releases the on-screen pedal; the truck must have moved during the
		// 10 frames after it.
		Play.Run ("click AccelerationButton_InGameInterface", "frames 10");
		Assert.True (TruckX > x);
		x = TruckX;
		Play.Run ("frames 10");
		// An exact equality: any drift after release fails the test.
		Assert.Equal (x, TruckX);		// released with the button
	}

	[Fact]
	public void PickUpsAndDamageShowOnTheHud ()
	{
		Level ();
		// The HUD's coin count before the hits is the baseline.
		int coins = int.Parse (Play.Text ("CoinsText"));
		// Coin1 is hit twice but counts once, since the first hit removes it, as the next two
		// asserts check.
		Play.Run ("hit Coin1", "hit Coin1", "hit Artefact1");
		Assert.Equal ((coins + 1).ToString (), Play.Text ("CoinsText"));
		Assert.Null (GameObject.Find ("Coin1"));
		// After these three hits the XP text reads 100.
		Assert.Equal ("100", Play.Text ("XPText"));
		float time = Singleton<LevelController>.Instance.GetTimeManager ().GetFloatTime ();
		Play.Run ("hit TimeBonus1");
		// The time bonus adds up to 10 seconds; the lower bound of 9.9 leaves room for a little
		// time passing during the hit.
		Assert.InRange (Singleton<LevelController>.Instance.GetTimeManager ().GetFloatTime (), time + 9.9f, time + 10f);

		Play.Run ("hit Damage1");
		// One Damage1 hit takes 20: health goes from 100 to 80, and the bar's x scale to 0.8,
		// compared to 3 decimals.
		Assert.Equal ("80", Play.Text ("HealthText"));
		Assert.Equal (0.8f, GameObject.Find ("Health_Bar").transform.localScale.x, 3);
		Assert.NotNull (GameObject.Find ("DamageIndicator"));
		// The damage indicator is gone within 35 frames.
		Play.Run ("frames 35");
		Assert.Null (GameObject.Find ("DamageIndicator"));
	}

	[Fact]
	public void TransformsSwapButtonsAndShowTheirTutorialsOnce ()
	{
		Level ();
		Play.Run ("frames 60", "hit NextGun1");
		// The pick-up enables the scale component on the gun button.
		Assert.True (GameObject.Find ("GunButton").GetComponent<ScaleTransformButton> ().enabled);

		// the first gun: its tutorial pauses the game, the fire arrow shows
		Play.Run ("key Alpha2", "frames 1");
		Assert.NotNull (GameObject.Find (PopupNames.Tutorial_Popup.ToString ()));
		// The tutorial stops time until it is closed; the 70 frames after the close also cover the
		// transform itself.
		Assert.Equal (0, Time.timeScale);
		Play.Run ("click CloseButton_StoryPopup", "frames 70");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ((int)CarTransforms.Gun, Object.FindObjectOfType<TransformController> ().currentTransform);
		// The current transform's own button hides while the other buttons take the remaining
		// icons.
		Assert.Null (GameObject.Find ("GunButton"));
		Assert.Equal ("Truck", SpriteName ("TruckButton/Icon"));
		Assert.Equal ("Fire", SpriteName ("FireButton_InGameInterface/FireIcon"));
		Assert.NotNull (GameObject.Find ("ArrowHolder_InGame(Clone)"));

		// the chopper: its tutorial, the chopper icon, no arrows
		Play.Run ("key Alpha4", "frames 40");
		// The helicopter's tutorial needs about 40 frames to open, more than the gun's one frame.
		Assert.NotNull (GameObject.Find (PopupNames.TutorialHeli_Popup.ToString ()));
		Play.Run ("click CloseButton_StoryPopup", "frames 70");
		Assert.Equal ((int)CarTransforms.Helicopter, Object.FindObjectOfType<TransformController> ().currentTransform);
		Assert.Equal ("Gun", SpriteName ("GunButton/Icon"));
		Assert.Equal ("Truck", SpriteName ("TruckButton/Icon"));
		Assert.Equal ("Chopper", SpriteName ("FireButton_InGameInterface/FireIcon"));
		// In the chopper the back button is hidden; it returns with the truck below.
		Assert.Null (GameObject.Find ("BackButton_InGameInterface"));

		// back to the truck by key 1; the gun by its on-screen button shows no tutorial again
		Play.Run ("key Alpha1", "frames 70");
		Assert.Equal ((int)CarTransforms.Truck, Object.FindObjectOfType<TransformController> ().currentTransform);
		Assert.NotNull (GameObject.Find ("BackButton_InGameInterface"));
		Assert.Null (GameObject.Find ("TruckButton"));
		// A second gun transform opens no tutorial, since each tutorial is shown once.
		Play.Run ("click GunButton", "frames 2");
		Assert.Null (GameObject.Find (PopupNames.Tutorial_Popup.ToString ()));
		// a number key waits for the transform to end, as a touch does
		Play.Run ("key Alpha3", "frames 70");
		Assert.Equal ((int)CarTransforms.Gun, Object.FindObjectOfType<TransformController> ().currentTransform);
		Assert.Null (GameObject.Find ("GunButton"));
		Assert.NotNull (GameObject.Find ("DrillButton"));
	}

	[Fact]
	public void PauseResumesThroughTheCounterRestartsAndGoesToTheMenu ()
	{
		Level ();
		Play.Run ("click MenuButton_InGameInterface", "frames 1");
		Assert.NotNull (GameObject.Find (PopupNames.InGameMenu_Popup.ToString ()));
		// The in-game menu sets timeScale to 0: over 120 frames and a 30-frame hold, the timer
		// text and the truck's x stay as they were.
		Assert.Equal (0, Time.timeScale);
		string time = Play.Text ("TimeText");
		Play.Run ("frames 120", "hold UpArrow 30");
		Assert.Equal (time, Play.Text ("TimeText"));
		Assert.Equal (0, TruckX);

		Play.Run ("click ResumeButton_InGameMenuPopup");
		Assert.Null (GameObject.Find (PopupNames.InGameMenu_Popup.ToString ()));
		// Resume starts a countdown from 3 instead of resuming at once.
		Assert.Equal ("3", Play.Text ("CounterText"));
		// After 170 frames the game is still paused; by 185 frames the counter has gone and
		// timeScale is 1 again.
		Play.Run ("frames 170");
		Assert.Equal (0, Time.timeScale);
		Play.Run ("frames 15");
		Assert.Null (GameObject.Find ("TimeCounter(Clone)"));
		Assert.Equal (1, Time.timeScale);

		// The truck is moved first so that the restart can be seen to put it back at x 0 and the
		// timer back at 00:59.
		Play.Run ("hold UpArrow 30", "click MenuButton_InGameInterface", "frames 1", "click RestartButton_InGameMenuPopup", "frames 5");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, TruckX);
		Assert.Equal ("00:59", Play.Text ("TimeText"));
		Play.Run ("hold UpArrow 30");
		Assert.True (TruckX > 0);

		// The menu button in the popup loads Garage_Small with level select open.
		Play.Run ("click MenuButton_InGameInterface", "frames 1", "click MenuButton_InGameMenuPopup", "frames 120");
		Assert.Equal (SceneNames.Garage_Small.ToString (), Host.loadedScene);
		Assert.NotNull (GameObject.Find ("LevelSelect(Clone)"));
	}

	[Fact]
	public void OutOfTimeOpensTheContinuePopupOnceAndContinueBuysTime ()
	{
		Level ();
		// The 100 extra coins make the 30-coin Continue affordable.
		Play.Status.ReceiveCoins (100);
		int coins = Play.Status.GetTotalCoins ();
		Play.Run ("frames 3300");
		// The timer text turns red after 3300 frames and reaches 00:00 after 400 more.
		Assert.Equal (Color.red, GameObject.Find ("TimeText").GetComponent<TextMesh> ().color);
		Play.Run ("frames 400");
		Assert.Equal ("00:00", Play.Text ("TimeText"));
		// Exactly one popup with this name exists, so running out of time opens it once and not on
		// each frame at zero.
		Assert.Single (System.Array.FindAll (Object.FindObjectsOfType<OutOfTimePopup> (), p => p.name == PopupNames.LevelFailedContinue_Popup.ToString ()));
		Assert.Equal ("CONTINUE", Play.Text ("ContinueText"));

		Play.Run ("click ContinuetButton_InGameLevelCompletedPopup", "frames 30");
		// Continue takes 30 coins from the status and from the HUD, and gives time back: 00:29
		// once 30 frames have passed.
		Assert.Equal (coins - 30, Play.Status.GetTotalCoins ());
		Assert.Equal ((coins - 30).ToString (), Play.Text ("CoinsText"));
		Assert.Null (GameObject.Find (PopupNames.LevelFailedContinue_Popup.ToString ()));
		Assert.Equal ("00:29", Play.Text ("TimeText"));

		// out again: the video gives the time back too
		Play.Run ("frames 1800", "click WatchVideo_InGameLevelCompletedPopup", "frames 30");
		Assert.Null (GameObject.Find (PopupNames.LevelFailedContinue_Popup.ToString ()));
		Assert.Equal ("00:29", Play.Text ("TimeText"));

		// with fewer than 30 coins Continue is the shop
		Play.Status.BuyWithCoins (Play.Status.GetTotalCoins ());
		Play.Run ("frames 1800");
		Assert.Equal ("SHOP", Play.Text ("ContinueText"));
		Play.Run ("click RestartButton_InGameLevelCompletedPopup", "frames 5");
		Assert.Equal ("00:59", Play.Text ("TimeText"));
		// Menu leaves the level for level select
		Play.Run ("frames 3700", "click MenuButton_InGameLevelCompletedPopup", "frames 120");
		Assert.Equal (SceneNames.Garage_Small.ToString (), Host.loadedScene);
		Assert.NotNull (GameObject.Find ("LevelSelect(Clone)"));
	}

	[Fact]
	public void FinishSavesTheRunUnlocksAndMenuShowsTheNextLevel ()
	{
		Level ();
		int coins = Play.Status.GetTotalCoins ();
		Play.Run ("hit Coin1", "hit Artefact1", "hit Finish", "frames 5");
		// The finish popup shows the run's single coin, and a total one higher than before.
		Assert.Equal ("1", Play.Text ("CoinsValueText"));
		Assert.Equal ((coins + 1).ToString (), Play.Text ("TotalCoinsValueText"));
		SavedProperties saved = Singleton<GameManager>.Instance.GetSaveManager ().Load ();
		// The save already holds the new total, 100 XP, level 0 done, level 1 unlocked and two
		// coins still to collect in level 0.
		Assert.Equal (coins + 1, saved.coinsGlobal);
		Assert.Equal (100, saved.xpGlobal);
		Assert.True (saved.Packs [0].worlds [0].levels [0].levelDone);
		Assert.False (saved.Packs [0].worlds [0].levels [1].levelLocked);
		Assert.Equal (2, saved.Packs [0].worlds [0].levels [0].remainingCoins);

		// Restart reloads the same scene, and the coin collected before stays gone.
		Play.Run ("click RestartButton_InGameLevelCompletedPopup", "frames 5");
		Assert.Equal ("Pack0_World0_Level0", Host.loadedScene);
		Assert.Null (GameObject.Find ("Coin1"));	// taken at the last finish
		// Menu: level select, on the worlds, with level 2 open
		Play.Run ("hit Finish", "frames 5", "click MenuButton_InGameLevelCompletedPopup", "frames 300");
		Assert.Equal (SceneNames.Garage_Small.ToString (), Host.loadedScene);
		// On the worlds view, TruckNameText shows the pack and world path, and Level_2 can now be
		// opened.
		Assert.Equal ("Green Valley / World 1", Play.Text ("TruckNameText"));
		Play.Run ("click Level_2", "frames 100");
		Assert.Equal ("Green Valley / World 1 / Level 2", Play.Text ("TruckNameText"));
	}

	[Fact]
	public void AfterTheLastPackTheFinalStoryAndTheGameCompletedPopupShow ()
	{
		Level ();
		Open (4, 2, 4);
		// Every world is marked done except the one being played, so this finish completes the
		// last pack.
		foreach (Pack pack in Play.Status.savedProperties.Packs)
			foreach (World world in pack.worlds)
				world.done = true;
		Play.Status.savedProperties.Packs [4].worlds [2].done = false;
		int coins = Play.Status.GetTotalCoins ();
		Play.Run ("hit Coin1", "hit Finish", "frames 5");
		// The final story comes first; the game-completed popup appears only after it is closed.
		Assert.NotNull (GameObject.Find (PopupNames.StoryTellingLevel_Popup.ToString ()));
		Play.Run ("click CloseButton_StoryPopup", "frames 5");
		// the run's coins, now saved, are not counted twice
		Assert.Equal ((coins + 1).ToString (), Play.Text ("CoinsText"));
		Assert.NotNull (GameObject.Find (PopupNames.GameCompleted_Popup.ToString ()));
		Play.Run ("click RestartButton_InGameGameCompletedPopup", "frames 5");
		// Restart from the game-completed popup reloads the same last level.
		Assert.Equal ("Pack4_World2_Level4", Host.loadedScene);
	}

	[Fact]
	public void LifeAtZeroShowsGameOverWhoseRestartLoadsLevel1 ()
	{
		Level ();
		// Four hits of 20 leave 20 health, so no game over yet; the fifth reaches 0.
		Play.Run ("hit Damage1", "hit Damage1", "hit Damage1", "hit Damage1");
		Assert.Null (GameObject.Find ("GameOverInterface(Clone)"));
		Play.Run ("hit Damage1", "frames 2");
		Assert.NotNull (GameObject.Find ("GameOverInterface(Clone)"));
		// Game over replaces the in-game interface, and holding UpArrow no longer moves the truck.
		Assert.Null (GameObject.Find ("InGameInterface(Clone)"));
		Play.Run ("hold UpArrow 30");
		Assert.Equal (0, TruckX);
		Play.Run ("click RestartButton_GameOver", "frames 5");
		// This restart loads the scene Level1, not the PackN_WorldN_LevelN scene that was played,
		// with health back at 100.
		Assert.Equal (SceneNames.Level1.ToString (), Host.loadedScene);
		Assert.Equal ("100", Play.Text ("HealthText"));
		Play.Run ("hold UpArrow 30");
		Assert.True (TruckX > 0);
		Play.Run ("hit Damage1", "hit Damage1", "hit Damage1", "hit Damage1", "hit Damage1", "frames 2", "click MainMenuButton_GameOver", "frames 5");
		// The main-menu button of game over loads TitleScreen.
		Assert.Equal (SceneNames.TitleScreen.ToString (), Host.loadedScene);
	}

	[Fact]
	public void TimeFormatsAsMinutesAndSecondsAndNeverGoesBelowZero ()
	{
		// 75.4 seconds is 1 minute 15 seconds with the fraction dropped; negative time shows as
		// 00:00.
		Assert.Equal ("01:15", TimeManager.FormatTime (75.4f));
		Assert.Equal ("00:00", TimeManager.FormatTime (-3));
		TimeManager time = new TimeManager (10);
		// From 10 seconds, minus 4 and plus 2 leaves 8, shown as 00:08.
		time.UpdateTime (4);
		time.UpdateTime (-2);
		Assert.Equal ("00:08", time.GetFormatedTime (-1));
		// A 20-second update floors the time at 0 rather than going to -12.
		time.UpdateTime (20);
		Assert.Equal (0, time.GetFloatTime ());
		Assert.Equal (12, time.GetElapsedTime ());
	}
}

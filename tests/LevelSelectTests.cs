/*
 * Checks level select through its UI and the unlock rules directly on GameStatus. The UI tests
 * reach level select with ToLevelSelect, which can edit the loaded save just before the second
 * Next, so that level select is built from the edited save. The rule tests build a GameStatus from
 * a new game's save on its own prefs path with NewGame, then mark levels finished with Finish.
 * Packs, worlds and levels count from 0 in the save and from 1 in object names such as Pack_1 and
 * Level_1.
 */
using UnityEngine;
using Xunit;

// Level select: packs, worlds, the level popup, the story and rate popups; the unlock rules.
public class LevelSelectTests
{
	// A fresh game goes title -> Play -> Next -> Next (the free upgrade popup closed) to level
	// select; before Next the save may be changed.
	static void ToLevelSelect (System.Action<SavedProperties> change = null, int frames = 200)
	{
		Play.Start ();
		for (int i = 0; i < 3000 && GameObject.Find ("PlayButton_TitleScreen") == null; i++)
			Host.Frame ();
		Play.Run ("frames 300", "click PlayButton_TitleScreen", "frames 200", "click NextButton_Upgrades1", "frames 400");
		// The story popup may or may not be open at this point, so it is closed only when its
		// button exists.
		if (GameObject.Find ("CloseButton_StoryPopup") != null)
			Play.Run ("click CloseButton_StoryPopup", "frames 60");
		// The change runs before NextButton_Upgrades2, so level select reads the edited save; a
		// frames value of 0 lets the caller watch the frames that follow.
		if (change != null)
			change (Play.Status.savedProperties);
		Play.Run ("click NextButton_Upgrades2", "frames " + frames);
	}

	/// <summary>
	/// On level select, TruckNameText holds the path: the pack, then the world, then the level,
	/// joined by slashes.
	/// </summary>
	static string Path { get { return Play.Text ("TruckNameText"); } }

	// a click, then the frames the platform takes to turn (a pack opens on a tap that did not slide)
	static void Tap (string name)
	{
		Play.Run ("click " + name, "frames 100");
	}

	[Fact]
	public void NewGameOpensPackOneWorldOneLevelOneAndStartsIt ()
	{
		// Turning off the first pack's story leaves no popup over the packs.
		ToLevelSelect (save => save.showStory [0] = false);
		Assert.Equal ("Green Valley", Path);
		// Taps on a locked pack or level leave the path unchanged.
		Tap ("Pack_2");			// locked
		Assert.Equal ("Green Valley", Path);
		Tap ("Pack_1");
		Assert.Equal ("Green Valley / World 1", Path);
		Play.Run ("click Level_2", "frames 100");	// locked
		Assert.Equal ("Green Valley / World 1", Path);
		Play.Run ("click Level_1", "frames 100");
		Assert.Equal ("Green Valley / World 1 / Level 1", Path);
		// A level never played shows 00:00 as its time.
		Assert.Equal ("00:00", Play.Text ("LevelTimeText"));
		Play.Run ("click CurrentLevel", "frames 3");
		Assert.Equal ("Pack0_World0_Level0", Host.loadedScene);
		Assert.Equal ("Pack0_World0_Level0", GameStatus.currentLevel);
		// currentNumber counts plays: 1 after the first; the rate test relies on it.
		Assert.Equal (1, Play.Status.savedProperties.currentNumber);
	}

	[Fact]
	public void ArrowsAndSlidesTurnThePlatformAndLevelsShowTheirState ()
	{
		// Level 1 is marked done in 83.6 seconds with 3 of its 10 coins left, and level 2 is
		// unlocked.
		ToLevelSelect (save => {
			save.showStory [0] = false;
			Level done = save.Packs [0].worlds [0].levels [0];
			done.levelDone = true;
			done.levelTime = 83.6f;
			done.totalCoins = 10;
			done.remainingCoins = 3;
			save.Packs [0].worlds [0].levels [1].levelLocked = false;
		});
		Transform cylinder = GameObject.Find ("Cylinder1ToRotate").transform;
		Play.Run ("click NextWorldButton_LevelSelect", "frames 30");
		Assert.Equal ("Rocky Hills", Path);
		// Each pack step turns the cylinder by 72 degrees, 360 divided among the five packs.
		Assert.Equal (72f, cylinder.localEulerAngles.y, 1);
		// A locked pack has its collider off and its number text at half alpha.
		Assert.False (GameObject.Find ("Pack_2").GetComponent<Collider> ().enabled);
		Assert.Equal (0.5f, GameObject.Find ("Pack_2").transform.FindChild ("PackNumberText").renderer.material.color.a);
		// the view's own pointer code, told the interface was loaded, reads Fire1 (left ctrl too)
		Play.Run ("key LeftControl", "frames 30");
		Assert.Equal (Singleton<GameManager>.Instance.GetTextmanager ().GetText ("pack3Name_id"), Path);
		// Two back steps return from the third pack to the first.
		Play.Run ("click PreviousWorldButton_LevelSelect", "frames 30", "click PreviousWorldButton_LevelSelect", "frames 30");
		Assert.Equal ("Green Valley", Path);
		// a drag to the left turns to the next pack
		Host.pointed = GameObject.Find ("RoundProjection");
		Host.MouseDown ();
		Host.Frames (2);
		Host.mousePosition.x -= 200;
		Host.Frame ();
		Host.MouseUp ();
		Host.Frames (30);
		Assert.Equal ("Rocky Hills", Path);
		Play.Run ("click PreviousWorldButton_LevelSelect", "frames 30");
		Tap ("Pack_1");
		// Each level button's parent shows a child for its state: LevelDone, LevelOpen or
		// LevelLocked; a locked level also has its collider off.
		Assert.True (GameObject.Find ("Level_1").transform.parent.FindChild ("LevelDone").gameObject.activeSelf);
		Assert.True (GameObject.Find ("Level_2").transform.parent.FindChild ("LevelOpen").gameObject.activeSelf);
		Assert.True (GameObject.Find ("Level_3").transform.parent.FindChild ("LevelLocked").gameObject.activeSelf);
		Assert.False (GameObject.Find ("Level_3").GetComponent<Collider> ().enabled);
		Play.Run ("click Level_1", "frames 100");
		// 83.6 seconds shows as 01:23, and the coins as collected over total: 10 − 3 = 7, so 7/10.
		Assert.Equal ("01:23", Play.Text ("LevelTimeText"));
		Assert.Equal ("7/10", Play.Text ("LevelCoinsText"));
		Assert.Null (GameObject.Find ("Arrow1"));
	}

	[Fact]
	public void FirstPackStoryIsTypedWithItsVoiceOverOnlyTheFirstTime ()
	{
		ToLevelSelect ();
		Play.Run ("frames 60");
		string typed = Play.Text ("StoryPopupText");
		Assert.False (string.IsNullOrEmpty (typed));
		// After 60 frames the text is only partly typed: the full text must start with what has
		// been typed so far.
		Assert.StartsWith (typed, Singleton<GameManager>.Instance.GetTextmanager ().GetText ("pack1StoryPopup_id"));
		Assert.Contains (Object.FindObjectsOfType<AudioSource> (), s => s.clip != null && s.clip.name == "VO_Story1" && s.isPlaying);
		Play.Run ("frames 600");
		// Another 600 frames finish typing the whole text.
		Assert.Equal (Singleton<GameManager>.Instance.GetTextmanager ().GetText ("pack1StoryPopup_id"), Play.Text ("StoryPopupText"));
		Play.Run ("click CloseButton_StoryPopup", "frames 10");
		Assert.Null (GameObject.Find ("StoryPopupText"));
		Tap ("Pack_1");
		Assert.Equal ("Green Valley / World 1", Path);
		// back to the car preview, and in again: no story
		Play.Run ("click BackButton_Menu", "frames 100");
		Assert.Equal ("Garage", Play.Text ("PathText"));
		Play.Run ("click NextButton_Upgrades1", "frames 200", "click NextButton_Upgrades2", "frames 300");
		Assert.Equal ("Green Valley", Path);
		Assert.Null (GameObject.Find (PopupNames.StoryTelling_Popup.ToString ()));
	}

	[Fact]
	public void AStoryClosedBeforeItsVoiceOverLeavesTheMusicAsItWas ()
	{
		ToLevelSelect (null, 0);
		// Up to 300 frames are run until the close button exists, so the story can be closed
		// before its voice-over takes over.
		for (int i = 0; i < 300 && GameObject.Find ("CloseButton_StoryPopup") == null; i++)
			Host.Frame ();
		Play.Run ("frames 5", "click CloseButton_StoryPopup", "frames 100");
		Assert.Null (GameObject.Find (PopupNames.StoryTelling_Popup.ToString ()));
		// The music volume must still read 1 after the early close.
		Assert.Equal (1f, Singleton<GameManager>.Instance.GetSoundManager ().GetMusicVolume ());
	}

	[Fact]
	public void RatePopupComesOnTheFifthPlayAndNeverStopsIt ()
	{
		// currentNumber starts at 4, so this play is the fifth.
		ToLevelSelect (save => { save.showStory [0] = false; save.currentNumber = 4; });
		Tap ("Pack_1");
		Play.Run ("click Level_1", "frames 100", "click CurrentLevel", "frames 10");
		Play.Run ("click CloseButton_StoryPopup", "frames 300");
		// The level's story is closed, and after 300 frames of play the menu returns to level
		// select.
		Play.Run ("click MenuButton_InGameInterface", "frames 5", "click MenuButton_InGameMenuPopup", "frames 100");
		// back from a level on the worlds, the fifth play offers the rate popup
		Assert.Equal ("Garage_Small", Host.loadedScene);
		Assert.Equal ("Green Valley / World 1", Path);
		Assert.NotNull (GameObject.Find (PopupNames.Rate_Popup.ToString ()));
		Play.Run ("frames 300", "click NeverButton_Upgrades", "frames 10");
		Assert.Null (GameObject.Find (PopupNames.Rate_Popup.ToString ()));
		// Never writes its flag into the saved XML under the tag spelled as here.
		Assert.Contains ("<neveShowRate>true</neveShowRate>", PlayerPrefs.GetString ("SavedProperties"));
		// the world screen takes taps again
		Play.Run ("click Level_1", "frames 100");
		Assert.Equal ("Green Valley / World 1 / Level 1", Path);
		// Even at 25 plays, the popup stays away once Never has been chosen.
		Play.Status.savedProperties.currentNumber = 25;
		Play.Run ("click BackButton_Menu", "frames 100", "click NextButton_Upgrades1", "frames 200", "click NextButton_Upgrades2", "frames 300");
		Assert.Null (GameObject.Find (PopupNames.Rate_Popup.ToString ()));
	}

	// a new game's status, as the game loads it
	static GameStatus NewGame ()
	{
		// Resetting the host and choosing a random temporary prefs path keeps other tests' saves
		// out of this status.
		Host.Reset ();
		Host.prefsPath = System.IO.Path.Combine (System.IO.Path.GetTempPath (), System.IO.Path.GetRandomFileName ());
		GameStatus status = new GameStatus ();
		status.LoadGameStatus (new SaveManager ().Load ());
		return status;
	}

	static void Finish (GameStatus status, int pack, int world, int level)
	{
		// UnlockNextLevel works from the current level, so it has to be set first.
		status.SetCurrentLevel (pack, world, level);
		status.UnlockNextLevel ();
	}

	[Fact]
	public void UnlockNextLevelOpensTheNextLevelWorldsPackAndEndsTheGame ()
	{
		GameStatus status = NewGame ();
		SavedProperties save = status.savedProperties;
		// Finishing level 3 marks it done, unlocks level 4 and makes 4 the current level.
		Finish (status, 0, 0, 3);
		Assert.True (save.Packs [0].worlds [0].levels [3].levelDone);
		Assert.False (save.Packs [0].worlds [0].levels [4].levelLocked);
		Assert.Equal (4, status.currentLevelProperties.currentLevel);
		// end of world 0: worlds 1 and 2 open at their first level
		Finish (status, 0, 0, 4);
		Assert.True (save.Packs [0].worlds [0].done);
		Assert.False (save.Packs [0].worlds [1].locked || save.Packs [0].worlds [2].locked);
		Assert.False (save.Packs [0].worlds [1].levels [0].levelLocked || save.Packs [0].worlds [2].levels [0].levelLocked);
		Assert.Equal (1, status.currentLevelProperties.currentWorld);
		// end of world 1 with world 2 not done: the pack stays open
		Finish (status, 0, 1, 4);
		Assert.True (save.Packs [0].worlds [1].done);
		Assert.False (save.Packs [0].done);
		Assert.True (save.Packs [1].locked);
		// end of the pack: the next pack opens with its story
		status.showPack = false;
		status.showStory = false;
		Finish (status, 0, 2, 4);
		Assert.True (save.Packs [0].done);
		Assert.False (save.Packs [1].locked || save.Packs [1].worlds [0].locked || save.Packs [1].worlds [0].levels [0].levelLocked);
		Assert.True (status.showPack && status.showStory);
		Assert.False (save.showStory [1]);
		Assert.Equal (1, status.currentLevelProperties.currentPack);
		Assert.False (status.gameDone);
		// end of the last pack: the game is done
		save.Packs [4].worlds.ForEach (w => w.done = true);
		Finish (status, 4, 2, 4);
		Assert.True (status.gameDone);
	}

	[Fact]
	public void LastPlayableLevelIsTheFirstOpenOneNotDone ()
	{
		GameStatus status = NewGame ();
		SavedProperties save = status.savedProperties;
		CurrentLevelProperties last = status.DetermineLastPlayableLevel ();
		// A new game's first playable level is pack 0, world 0, level 0.
		Assert.Equal (new[] { 0, 0, 0 }, new[] { last.currentPack, last.currentWorld, last.currentLevel });
		Finish (status, 0, 0, 0);
		Finish (status, 0, 0, 1);
		last = status.DetermineLastPlayableLevel ();
		// After levels 0 and 1, it is level 2.
		Assert.Equal (new[] { 0, 0, 2 }, new[] { last.currentPack, last.currentWorld, last.currentLevel });
		// pack 0 done, pack 1 open: its first world's first level
		save.Packs [0].done = true;
		save.Packs [1].locked = false;
		save.Packs [1].worlds [0].locked = false;
		save.Packs [1].worlds [0].levels [0].levelLocked = false;
		last = status.DetermineLastPlayableLevel ();
		// With pack 0 done and pack 1 open, it is pack 1's first level.
		Assert.Equal (new[] { 1, 0, 0 }, new[] { last.currentPack, last.currentWorld, last.currentLevel });
	}
}

/*
 * Checks the start-up path, the title screen's daily reward, links and exit popup, and the
 * settings, running the game in the host until the title exists. NewSave gives a fresh save path;
 * starting again with the same path reloads that save, which is how persistence across a restart
 * is checked. ToTitle reports whether the intro scene was loaded on the way, and State reads an
 * Animator's current state.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The start, the title screen (daily reward, buttons, exit) and settings.
public class MenuTests
{
	static string NewSave () { return Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ()); }

	// runs frames until the menu scene is in, noting whether the intro played on the way
	static bool ToTitle ()
	{
		bool intro = false;
		// At most 1200 frames are run; intro becomes true if any of them had IntroCinematic
		// loaded.
		for (int i = 0; i < 1200 && GameObject.Find ("TitleScreen(Clone)") == null; i++) {
			Host.Frame ();
			intro |= Host.loadedScene == SceneNames.IntroCinematic.ToString ();
		}
		Play.Run ("frames 5");
		return intro;
	}

	static string State (string name) { return GameObject.Find (name).GetComponent<Animator> ().state; }

	[Fact]
	public void StartShowsIntroOnceThenTheTitleWithTheBar ()
	{
		string save = NewSave ();
		Play.Start (save);
		// The show command gives a text dump holding the scene name and the buttons' labels.
		string shown = Play.Run ("frames 900", "show");
		Assert.Contains ("scene: Garage_Small", shown);
		Assert.Contains ("PlayButton_TitleScreen: PLAY", shown);
		Assert.Equal ("50", Play.Text ("CoinsText"));		// the first day's reward
		Assert.Equal ("0", Play.Text ("ExperienceText"));
		Assert.Equal ("Truck", Play.Text ("TruckNameText"));

		// A second start on the same save plays no intro and pays no second reward on the same
		// day.
		Play.Start (save);
		Assert.False (ToTitle ());
		Assert.Equal ("50", Play.Text ("CoinsText"));
		Assert.Null (GameObject.Find ("Reward_PopUp(Clone)"));	// taken today
	}

	[Fact]
	public void TitleRewardLinksAndExit ()
	{
		Play.Start ();
		Assert.True (ToTitle ());
		// The reward table starts at 50 coins on day one and 100 on day two.
		Assert.Equal ("NOT PLAYED", Play.Text ("YesterdayText"));
		Assert.Equal ("50 COINS", Play.Text ("TodayText"));
		Assert.Equal ("100 COINS", Play.Text ("TomorrowText"));
		Assert.Equal (50, Play.Status.savedProperties.coinsGlobal);
		Assert.Equal ("Logo", State ("Logo_Trucksform_2"));

		// The link buttons write their URLs to Play.output.
		Play.Run ("click BackButton_TitleScreen", "click CyneNorLogoButton", "click GooglePlayButton");
		string links = Play.output.ToString ();
		Assert.Contains ("utm_medium=more-games-TitleScreen", links);
		Assert.Contains ("utm_medium=logo", links);
		Assert.Contains ("play.google.com", links);

		// A second Escape opens no second popup; the menu and logo animations play in reverse
		// while the popup is open.
		Play.Run ("key Escape", "frames 3", "key Escape", "frames 3");
		Assert.Single (UnityEngine.Object.FindObjectsOfType<ExitConfirmationPopup> ());
		Assert.Equal ("IntroReverse", State ("MenuController"));
		Assert.Equal ("LogoReverse", State ("Logo_Trucksform_2"));
		Play.Run ("click PlayButton_TitleScreen");		// the title takes no clicks under the popup
		Assert.NotNull (GameObject.Find ("TitleScreen(Clone)"));

		Play.Run ("click NoButton_ConfirmationPopup", "frames 2");
		Assert.Null (GameObject.Find ("ExitConfirmation_Popup"));
		Assert.Equal ("Intro", State ("MenuController"));
		Assert.Equal ("Logo", State ("Logo_Trucksform_2"));
		// Yes in the exit popup sets Host.quit.
		Play.Run ("key Escape", "frames 3", "click YesButton_ConfirmationPopup");
		Assert.True (Host.quit);
	}

	[Fact]
	public void PlayOpensTheCarPreview ()
	{
		Play.Start ();
		ToTitle ();
		Play.Run ("click PlayButton_TitleScreen", "frames 120");
		Assert.Null (GameObject.Find ("TitleScreen(Clone)"));
		Assert.NotNull (GameObject.Find ("Upgrades1(Clone)"));
		Assert.Equal ("LogoReverse", State ("Logo_Trucksform_2"));
	}

	[Fact]
	public void SettingsChangeAndSurviveARestart ()
	{
		string save = NewSave ();
		Play.Start (save);
		ToTitle ();
		Play.Run ("click SettingsButton_TitleScreen", "frames 120");
		Assert.Null (GameObject.Find ("TitleScreen(Clone)"));
		Transform fxBar = GameObject.Find ("Fx").transform.FindChild ("Settings_SliderBar");
		Assert.Equal (1f, fxBar.localScale.x);
		Assert.NotNull (GameObject.Find ("Page01"));
		Play.Run ("click PreviousPage_Settings");		// wraps to the last page
		Assert.NotNull (GameObject.Find ("Page02"));
		Assert.Null (GameObject.Find ("Page01"));
		// The click lands in the bar's middle, so both the bar's scale and the effects volume
		// become 0.5.
		Play.Run ("click NextPage_Settings", "click Fx");	// the pointer is on the bar's middle
		Assert.Equal (0.5f, fxBar.localScale.x);
		Assert.Equal (0.5f, Singleton<GameManager>.Instance.GetSoundManager ().GetFxVolume ());

		// QL1 sets quality level 0 and swaps the two sprites; the next-language button selects
		// French.
		Play.Run ("click NextPage_Settings", "click QL1", "click NextLanguage_Settings");
		Assert.Equal (0, QualitySettings.GetQualityLevel ());
		Assert.Equal ("Settings_Quality_On", GameObject.Find ("QL1").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("Settings_Quality_Off", GameObject.Find ("QL2").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal (SuportedLanguages.FR, TextManager.currentLanguage);
		Play.Run ("click BackButton_Menu", "frames 120", "click SettingsButton_TitleScreen", "frames 120");
		Assert.Equal ("Options", Play.Text ("PathText"));

		// After the restart the volume, quality and language kept their values: the truck's name
		// is now Camion.
		Play.Start (save);
		ToTitle ();
		Assert.Equal (0.5f, Singleton<GameManager>.Instance.GetSoundManager ().GetFxVolume ());
		Assert.Equal (1f, Singleton<GameManager>.Instance.GetSoundManager ().GetMusicVolume ());
		Assert.Equal (0, QualitySettings.GetQualityLevel ());
		Assert.Equal ("Camion", Play.Text ("TruckNameText"));
	}

	// consecutive days count up (paying the last entry past the table's end); a missed day starts
	// again at 0; the same day gives a wait
	[Fact]
	public void DailyBonusCountsConsecutiveDays ()
	{
		Play.Start ();
		// A bonus taken yesterday, on day 6, makes today consecutive; both yesterday's and today's
		// entries read 300 coins, and a new game's coins become 300.
		string yesterday = DateTime.Now.Date.AddDays (-1).ToString ("yyyy-MM-dd", CultureInfo.InvariantCulture);
		PlayerPrefs.SetString ("ReplayBonusDate", yesterday);
		PlayerPrefs.SetInt ("ReplayBonusDay", 6);
		ToTitle ();
		Assert.Equal ("300 COINS", Play.Text ("YesterdayText"));
		Assert.Equal ("300 COINS", Play.Text ("TodayText"));
		Assert.Equal ("300", Play.Text ("CoinsText"));
		// Once today's bonus is taken, the wait returns a time containing a colon; a date two days
		// back gives "0".
		Assert.Contains (":", ReplayBonusManager.GetTimeDifference ());

		PlayerPrefs.SetString ("ReplayBonusDate", DateTime.Now.Date.AddDays (-2).ToString ("yyyy-MM-dd", CultureInfo.InvariantCulture));
		Assert.Equal ("0", ReplayBonusManager.GetTimeDifference ());
	}

	[Fact]
	public void WithoutTheLogoTheStartGoesOnToTheTitle ()
	{
		Play.Start ();
		// With showLogo off, the start still passes through the intro to the title.
		Singleton<GameManager>.Instance.showLogo = false;
		Assert.True (ToTitle ());
		Assert.Equal ("50", Play.Text ("CoinsText"));
	}

	[Fact]
	public void CorruptSaveStartsANewGame ()
	{
		Play.Start ();
		// A cut-off XML save is replaced by a new game: five packs and the first day's 50 coins.
		PlayerPrefs.SetString ("SavedProperties", "<SavedProperties><coinsGlobal>x");
		ToTitle ();
		Assert.Equal (5, Play.Status.savedProperties.Packs.Count);
		Assert.Equal ("50", Play.Text ("CoinsText"));
	}
}

using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Keeps SavedProperties as XML in one PlayerPrefs key. Load gives the saved game, or a new game
/// when there is none or it cannot be read.
/// </summary>
public class SaveManager : ISave<SavedProperties>
{
	public event Action<LoadMessages> onLoadingDone;

	private const string saveKey = "SavedProperties";
	private const int numberOfPacks = 5;
	private const int worldsPerPack = 3;
	private const int levelsPerWorld = 5;
	private const int numberOfCars = 4;

	private static XmlSerializer serializer = new XmlSerializer (typeof(SavedProperties));

	public void Save (SavedProperties savedItems)
	{
		StringWriter writer = new StringWriter ();
		serializer.Serialize (writer, savedItems);
		PlayerPrefs.SetString (saveKey, writer.ToString ());
		PlayerPrefs.Save ();
	}

	public SavedProperties Load ()
	{
		SavedProperties savedItems = null;
		LoadMessages message = LoadMessages.SAVE_LOADED_WELL;
		if (PlayerPrefs.HasKey (saveKey)) {
			try {
				savedItems = (SavedProperties)serializer.Deserialize (new StringReader (PlayerPrefs.GetString (saveKey)));
			} catch (Exception e) {
				Debug.LogError ("The save could not be read, a new game is started: " + e.Message);
				message = LoadMessages.SAVE_CORRUPTED;
			}
		}
		if (savedItems == null)
			savedItems = NewGame ();
		if (onLoadingDone != null)
			onLoadingDone (message);
		return savedItems;
	}

	//only the first level of the first world of the first pack is open
	private SavedProperties NewGame ()
	{
		SavedProperties newGame = new SavedProperties ();
		for (int p = 0; p < numberOfPacks; p++) {
			Pack pack = new Pack ();
			for (int w = 0; w < worldsPerPack; w++) {
				World world = new World ();
				for (int l = 0; l < levelsPerWorld; l++)
					world.levels.Add (new Level ());
				pack.worlds.Add (world);
			}
			newGame.Packs.Add (pack);
		}
		newGame.Packs [0].locked = false;
		newGame.Packs [0].worlds [0].locked = false;
		newGame.Packs [0].worlds [0].levels [0].levelLocked = false;

		newGame.showStory = new bool[numberOfPacks];
		for (int p = 0; p < numberOfPacks; p++)
			newGame.showStory [p] = true;

		//per car: upgrade 0 is the base vehicle (colour 0 owned), upgrade 1 starts with a free
		//colour for the upgrades tutorial, upgrade 2 is the dearest; later cars cost more
		newGame.carUpgrades = new int[numberOfCars][][];
		for (int car = 0; car < numberOfCars; car++) {
			int extra = car * 50;
			newGame.carUpgrades [car] = new int[][] {
				new int[] { 0, 100 + extra, 150 + extra },
				new int[] { -1, 250 + extra, 300 + extra },
				new int[] { 400 + extra, 450 + extra, 500 + extra }
			};
		}
		//skins 0 and 1 are owned (skin 1 is the skins tutorial's free one); skins take no -1
		newGame.carSkins = new int[] { 0, 0, 150, 200, 300, 500 };
		return newGame;
	}
}

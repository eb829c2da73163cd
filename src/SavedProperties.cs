using System.Collections.Generic;

/// <summary>
/// Everything that is saved between runs. SaveManager writes it as XML and makes the new game.
/// </summary>
public class SavedProperties
{
	public List<Pack> Packs = new List<Pack> ();
	//one entry per pack: its story has not been shown yet
	public bool[] showStory;
	//[car][upgrade][colour]: 0 = owned, -1 = free, else the price in coins
	public int[][][] carUpgrades;
	//[skin]: 0 = owned, else the price in coins
	public int[] carSkins;
	public int currentSkin;
	public int coinsGlobal;
	public int xpGlobal;
	//SuportedLanguages value, -1 = not detected yet
	public int language = -1;
	//0 = low, 1 = high, -1 = not detected yet
	public int quality = -1;
	//volumes from 0 to 1
	public float fxVolume = 1f;
	public float musicVolume = 1f;
	public bool showCinematic = true;
	public bool showAds = true;
	public bool neveShowRate;
	//levels played, counted for the rate popup
	public int currentNumber;
	public bool fbLikeAvailable = true;
	public bool fbShareAvailable = true;
	public bool twitterAvailable = true;
	public bool showFireTutorial = true;
	public bool showChopperTutorial = true;
}

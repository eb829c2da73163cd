using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// This holds the loaded save in memory together with the current pack, world and level position.
/// Changes are written to disk only through SaveGameStatus.
/// </summary>
public class GameStatus
{
    public bool gameDone;
    public static string currentLevel;
    public SavedProperties savedProperties;
    public CurrentLevelProperties currentLevelProperties = new CurrentLevelProperties();
    public bool showPack = true;
    public bool showStory = true;

    public static bool introIsPlaying = true;

    public void LoadGameStatus(SavedProperties savedItems)
    {
        // This keeps a reference to the object passed in, so changes made here go to that same
        // object.
        savedProperties = savedItems;
    }
    public void SaveGameStatus()
    {
           Debug.Log("Save Game Status");

        Singleton<GameManager>.Instance.GetSaveManager().Save(savedProperties);
    }
	/// <summary>
	/// Linear method to Determines the last playable level.
	/// </summary>
	/// <returns>The last playable level.</returns>
    public CurrentLevelProperties DetermineLastPlayableLevel()
    {
        // Each search keeps the previous index when nothing matches. If every pack is locked or
        // done, the pack index from earlier use, or 0, is kept.
        for (int i = 0; i < savedProperties.Packs.Count; i++)
        {
            if (!savedProperties.Packs[i].locked && !savedProperties.Packs[i].done)
            {
                currentLevelProperties.currentPack = i;
                break;
            }
        }
        // The world search works only inside the pack picked above. A stale world index from
        // earlier can point past this pack's world list and throw.
        for (int i = 0; i < savedProperties.Packs[currentLevelProperties.currentPack].worlds.Count; i++)
        {
            if (!savedProperties.Packs[currentLevelProperties.currentPack].worlds[i].locked && !savedProperties.Packs[currentLevelProperties.currentPack].worlds[i].done)
            {
                currentLevelProperties.currentWorld = i;
                break;
            }
        }
        for (int i = 0; i < savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels.Count; i++)
        {
            if (!savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[i].levelLocked 
                && !savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[i].levelDone)
            {
                currentLevelProperties.currentLevel = i;
                break;
            }
        }
        return currentLevelProperties;
    }

    public void SetCurrentLevel(int _currentPack, int _currentWorld, int _currentLevel)
    {
        currentLevelProperties.currentWorld = _currentWorld;
        currentLevelProperties.currentPack = _currentPack;
        currentLevelProperties.currentLevel = _currentLevel;
    }
    public CurrentLevelProperties GetCurretnLevelProperties()
    {
        // currentLevelProperties is set when the field is declared, so this branch only runs if it
        // was set to null from outside.
        if (currentLevelProperties == null)
        {
            currentLevelProperties = new CurrentLevelProperties();
            currentLevelProperties.currentLevel = 0;
            currentLevelProperties.currentWorld = 0;
            currentLevelProperties.currentPack = 0;
            Debug.Log("aaaaa" + currentLevelProperties);
        }
        return currentLevelProperties;
    }
    /// <summary>
    /// Description:
    /// Gets the highest upgrade and color whose state is 0.
    /// Set parameters for that upgrade
    /// </summary>
    /// <returns>The found upgrade.</returns>
    public CarUpgrade GetCarUpgrade(int car)
    {
        CarUpgrade carUpgrade = new CarUpgrade();
        int currentUp = 0;
        int currentCol = 0;
        bool isFound = false;
        // Both loops run from the end, so the match is the highest upgrade index, and within it
        // the highest colour index, whose value is 0. With no 0 anywhere, upgrade 0 and colour 0
        // are returned.
        for (int i = savedProperties.carUpgrades[car].Length - 1; i >= 0; i--)
        {
            for (int j = savedProperties.carUpgrades[car][i].Length - 1; j >= 0; j--)
            {
                // A value of 0 marks an owned upgrade. Any other value is its price, as
                // getUpgradePrice returns.
                if (savedProperties.carUpgrades[car][i][j] == 0)
                {
                    currentUp = i;
                    currentCol = j;
                    isFound = true;
                    break;
                }
            }
            if (isFound)
                break;
        }
        carUpgrade.currentUpgrade = currentUp;
        carUpgrade.currentColor = currentCol;
        carUpgrade.currentSkin = savedProperties.currentSkin;
        return carUpgrade;
    }
    /// <summary>
    /// Sets current car upgrade and color
    /// </summary>
    /// <param name="currentCar">Current car.</param>
    /// <param name="currentUpgrade">Current upgrade.</param>
    /// <param name="currentColor">Current color.</param>
    public void SetCarUpgrade(int currentCar, int currentUpgrade, int currentColor)
    {
        Debug.Log("Set Car Upgrade");
        // Buying is stored by setting the price slot to 0, and the change is saved at once.
        savedProperties.carUpgrades[currentCar][currentUpgrade][currentColor] = 0;
        SaveGameStatus();
    }
    /// <summary>
    /// Gets the available skins.
    /// </summary>
    /// <returns>The available skins.</returns>
    public int[] GetAvailableSkins()
    {
        return savedProperties.carSkins;
    }
    /// <summary>
    /// Sets the current skin.
    /// </summary>
    /// <param name="skin">Skin.</param>
    public void SetCurrentSkin(int skin)
    {
        savedProperties.currentSkin = skin;

        // Only the chosen skin has its price cleared to 0, which marks it as owned. Unlike
        // SetCarUpgrade, nothing is saved here; the skin purchase saves.
        for (int i = 0; i < savedProperties.carSkins.Length; i++)
        {
            if (i == skin)
            {
                savedProperties.carSkins[i] = 0;
            }
        }
    }
    /// <summary>
    /// Gets the current skin.
    /// </summary>
    /// <returns>The current skin.</returns>
    public int GetCurrentSkin()
    {
        return savedProperties.currentSkin;
    }
	/// <summary>
	/// Gets the pack.
	/// </summary>
	/// <description>
	/// Gets the pack info from the specified pack id
	/// </description>
	/// <returns>The pack.</returns>
    public Pack GetPack(int currentPack)
    {
        return savedProperties.Packs[currentPack];
    }
	/// <summary>
	/// Gets the world.
	/// </summary>
	/// <description>
	/// Gets the world info from the specified pack id and world id
	/// </description>
	/// <returns>The world.</returns>
    public World GetWorld(int currentPack, int currentWorld)
    {
        return savedProperties.Packs[currentPack].worlds[currentWorld];
    }
	/// <summary>
	/// Gets the level.
	/// </summary>
	/// <description>
	/// Gets the level info from the specified pack, world and level id
	/// </description>
	/// <returns>The level.</returns>
    public Level GetLevel(int currentPack, int currentWorld, int currentLevel)
    {
        return savedProperties.Packs[currentPack].worlds[currentWorld].levels[currentLevel];
    }
	
	public bool IsFirstPlay(CurrentLevelProperties currentLevelProperties)
	{
		return savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].firstPlay;	
	}
	public void SetFirstPlay(CurrentLevelProperties currentLevelProperties)
	{
		savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].firstPlay = true;
	}
	
	public bool LevelIsDone(CurrentLevelProperties currentLevelProperties)
	{
		return savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].levelDone;	
	}
	
	public void IncreaseReplays(CurrentLevelProperties currentLevelProperties)
	{
		savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].nrOfReplays++;
	}
	public int GetNumberOfReplays()
	{
		return savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].nrOfReplays;	
	}
    public Level GetLevel()
    {
        if (currentLevelProperties == null)
        {
            // This fallback needs pack 0, world 0 and level 0 to exist.
            return savedProperties.Packs[0].worlds[0].levels[0];
        }
        return savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel];
    }
    //BELOW ARE GLOBAL PROPERTIES --------------------------------------
    //get global coins
    public int GetTotalCoins()
    {
        return savedProperties.coinsGlobal;
    }
    /// <summary>
    /// Buys with coins.
    /// </summary>
    /// <description>
    /// You should check if the available
    /// coins are enough for what he wants
    /// otherwise an error will be logged
    /// </description>
    /// <param name="nrOfCoins">Nr of coins.</param>
    public void BuyWithCoins(int nrOfCoins)
    {
        Debug.Log("BuyWithCoins" + nrOfCoins);
        // The coins are taken away before the check, so the balance can go below 0. The error is
        // only logged.
        savedProperties.coinsGlobal -= nrOfCoins;
        if (savedProperties.coinsGlobal < 0)
            Debug.LogError("You should check for available coins before u buy something");

    }
	/// <summary>
	/// Receives the coins.
	/// </summary>
	/// <description>
	/// Add coins to player's wallet
	/// </description>
	/// <param name="nrOfCoins">Nr of coins.</param>
    public void ReceiveCoins(int nrOfCoins)
    {
        Debug.Log("ReceiveCoins");
        savedProperties.coinsGlobal += nrOfCoins;
    }
	/// <summary>
	/// Gets the total XP.
	/// </summary>
	/// <returns>The total XP.</returns>
    public int GetTotalXP()
    {
        return savedProperties.xpGlobal;
    }
	/// <summary>
	/// Adds the total XP.
	/// </summary>
	/// <param name="totalXp">Total xp.</param>
    public void AddTotalXP(int totalXp)
    {
        savedProperties.xpGlobal += totalXp;
    }
	/// <summary>
	/// Adds the total coins.
	/// </summary>
	/// <param name="totalCoins">Total coins.</param>
    public void AddTotalCoins(int totalCoins)
    {
        Debug.Log("AddTotalCoins");
        savedProperties.coinsGlobal += totalCoins;
    }
	/// <summary>
	/// Gets the upgrade price.
	/// </summary>
	/// <returns>The upgrade price.</returns>
	/// <param name="currentCar">Current car.</param>
	/// <param name="currentUpgrade">Current upgrade.</param>
	/// <param name="currentColor">Current color.</param>
    public int getUpgradePrice(int currentCar, int currentUpgrade, int currentColor)
    {
        return savedProperties.carUpgrades[currentCar][currentUpgrade][currentColor];
    }
	/// <summary>
	/// Gets the skin price.
	/// </summary>
	/// <returns>The skin price.</returns>
	/// <param name="currentSkin">Current skin.</param>
    public int GetSkinPrice(int currentSkin)
    {
        return savedProperties.carSkins[currentSkin];
    }
	/// <summary>
	/// Gets the name of the skin.
	/// </summary>
	/// <returns>The skin name.</returns>
	/// <param name="currentSkin">Current skin.</param>
    public string GetSkinName(int currentSkin)
    {
        // The same skinName_id text is returned for every skin, whatever currentSkin is.
        return Singleton<GameManager>.Instance.GetTextmanager().GetText(TextIds.skinName_id.ToString());
    }
	/// <summary>
	/// Gets the upgrade text.
	/// </summary>
	/// <returns>The upgrade text.</returns>
	/// <param name="currentCar">Current car.</param>
	/// <param name="currentUpgrade">Current upgrade.</param>
	/// <param name="currentColor">Current color.</param>
    public string GetUpgradeText(int currentCar, int currentUpgrade, int currentColor)
    {
        // Colour 0 shows the base name only. Colour n shows the name plus the level text and n+1,
        // for example colour 2 gives "... 3".
        if (currentColor != 0)
            return Singleton<GameManager>.Instance.GetTextmanager().GetText("truckUpgrade" + currentCar.ToString() + currentUpgrade.ToString() + "_id") + " " +
                Singleton<GameManager>.Instance.GetTextmanager().GetText(TextIds.level_id.ToString()) + " " + (currentColor + 1);
        else
            return Singleton<GameManager>.Instance.GetTextmanager().GetText("truckUpgrade" + currentCar.ToString() + currentUpgrade.ToString() + "_id");
    }
	/// <summary>
	/// Gets the coins position.
	/// </summary>
	/// <returns>The coins position.</returns>
	/// <param name="level">Level.</param>
    public List<Vector3> GetCoinsPosition(CurrentLevelProperties level)
    {
        List<Vector3> pozs = new List<Vector3>();
        // pozY and pozZ must have at least as many entries as pozX, or the indexing throws.
        for (int i = 0; i < savedProperties.Packs[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozX.Count; i++)
        {
            pozs.Add(new Vector3(savedProperties.Packs[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozX[i],
                savedProperties.Packs[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozY[i],
                savedProperties.Packs[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozZ[i]));
        }
        return pozs;
    }

	/// <summary>
	/// Sets the total coins.
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="totalCoins">Total coins.</param>
    public void SetTotalCoins(CurrentLevelProperties level,int totalCoins)
    {
        savedProperties.Packs[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].totalCoins = totalCoins;
    }
	/// <summary>
	/// Sets the remaining coins position for a certain level
	/// </summary>
	/// <param name="_pozX">The _Pos x.</param>
	/// <param name="_pozY">The _Pos y.</param>
	/// <param name="_pozZ">The _Pos z.</param>
    public void SetRemainingCoinsPosition(CurrentLevelProperties level, List<float> _pozX, List<float> _pozY, List<float> _pozZ)
    {
        // The lists are stored by reference, so changes the caller makes afterwards go into the
        // saved data. The remaining count comes from pozX alone.
        savedProperties.Packs[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].remainingCoins = _pozX.Count;
        savedProperties.Packs[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozX = _pozX;
        savedProperties.Packs[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozY = _pozY;
        savedProperties.Packs[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozZ = _pozZ;
        SaveGameStatus();
    }
	/// <summary>
	/// Unlocks the next level.
	/// </summary>
    public void UnlockNextLevel()
    {
        Debug.Log("Unlock BEFORE pack " + currentLevelProperties.currentPack + " world " + currentLevelProperties.currentWorld + " level " + currentLevelProperties.currentLevel);
        // The level in play is marked done first. The position then moves forward, and only the
        // next level in this world is unlocked.
        savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].levelDone = true;
        currentLevelProperties.currentLevel++;
        if (currentLevelProperties.currentLevel < savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels.Count)
        {
            savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].levelLocked = false;
        }
        else if (currentLevelProperties.currentWorld == 0)
        {
            //hard coded - world 0 unlocks worlds 1 and 2
            currentLevelProperties.currentLevel = 0;
            savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].done = true;
            savedProperties.Packs[currentLevelProperties.currentPack].worlds[1].locked = false;
			savedProperties.Packs[currentLevelProperties.currentPack].worlds[2].locked = false;
            savedProperties.Packs[currentLevelProperties.currentPack].worlds[1].levels[currentLevelProperties.currentLevel].levelLocked = false;
			savedProperties.Packs[currentLevelProperties.currentPack].worlds[2].levels[currentLevelProperties.currentLevel].levelLocked = false;
            currentLevelProperties.currentWorld++;
        }
        else
        {
            savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].done = true;
            //if all worlds done unlock next pack
            bool packDone = true;
            // The pack counts as done only when every world in it is done, not just the last one.
            for (int i = 0; i < savedProperties.Packs[currentLevelProperties.currentPack].worlds.Count; i++)
            {
                if (!savedProperties.Packs[currentLevelProperties.currentPack].worlds[i].done)
                {
                    packDone = false;
                }
            }
            if (packDone)
            {
                // This stays true for the final pack too.
                showPack = true;
                currentLevelProperties.currentLevel = 0;
                currentLevelProperties.currentWorld = 0;
                savedProperties.Packs[currentLevelProperties.currentPack].done = true;
                // Packs and showStory are indexed together, so showStory needs one entry per pack.
                // Each story is shown once and then its flag is cleared.
                if (currentLevelProperties.currentPack < savedProperties.Packs.Count - 1)
                {
                    currentLevelProperties.currentPack++;
                    if (savedProperties.showStory[currentLevelProperties.currentPack])
                    {
                        savedProperties.showStory[currentLevelProperties.currentPack] = false;
                        showStory = true;
                    }
                    savedProperties.Packs[currentLevelProperties.currentPack].locked = false;
                    savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].locked = false;
                    savedProperties.Packs[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].levelLocked = false;

                }
                else
                {
                    //if all packs done
                    gameDone = true;
                }
            }

        }
        Debug.Log("unlock AFTERpack " + currentLevelProperties.currentPack + " world " + currentLevelProperties.currentWorld + " level " + currentLevelProperties.currentLevel);
    }

}

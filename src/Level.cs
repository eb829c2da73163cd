using System.Collections.Generic;

/// <summary>
/// Saved state of one level. pozX, pozY and pozZ hold the positions of the coins still in it.
/// </summary>
public class Level
{
	public bool levelLocked = true;
	public bool levelDone;
	//set once the level has been played
	public bool firstPlay;
	public int nrOfReplays;
	public float levelTime;
	public int totalCoins;
	public int remainingCoins;
	public List<float> pozX = new List<float> ();
	public List<float> pozY = new List<float> ();
	public List<float> pozZ = new List<float> ();
}

using UnityEngine;

/// <summary>
/// One world on the level select platform (LevelSelectObjects.levelSelectWorld). The arrays hold
/// one entry per level slot; each level button sits under its own slot object.
/// </summary>
[System.Serializable]
public class LevelSelectWorld
{
	public GameObject titleText;
	public GameObject bg;
	public GameObject[] levels;
	public GameObject[] texts;
	public GameObject[] locked;
	public GameObject[] done;
	public GameObject[] selected;
}

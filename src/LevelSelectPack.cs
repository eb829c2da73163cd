using UnityEngine;

/// <summary>
/// One pack on the level select platform (LevelSelectObjects.levelSelectPacks).
/// </summary>
[System.Serializable]
public class LevelSelectPack
{
	public GameObject text;
	public GameObject packText;
	public GameObject phaseNameText;
	public GameObject storyText;
	// The pack's button; its object also carries the pack's tinted renderer.
	public Collider collider;
}

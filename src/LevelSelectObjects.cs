using UnityEngine;

/// <summary>
/// The level select platform's packs and worlds, set in the inspector. SetNames gives the buttons
/// the names SelectLevelController reads ("Pack_<n>", "World_<n>", "Level_<n>", counted from 1)
/// and writes the pack names and the world and level numbers.
/// </summary>
public class LevelSelectObjects : MonoBehaviour
{
	public LevelSelectPack[] levelSelectPacks;
	public LevelSelectWorld[] levelSelectWorld;

	// Coming back from a level (showPack off) the platform enters on the worlds.
	void Start()
	{
		if (!Singleton<GameManager>.Instance.GetGameStatus().showPack)
			GetComponent<Animator>().Play("Platform_CylinderNo2");
	}

	public void SetNames()
	{
		IMultilanguage textManager = Singleton<GameManager>.Instance.GetTextmanager();
		for (int i = 0; i < levelSelectPacks.Length; i++)
		{
			levelSelectPacks[i].collider.gameObject.name = "Pack_" + (i + 1);
			SetText(levelSelectPacks[i].text, (i + 1).ToString());
			SetText(levelSelectPacks[i].phaseNameText, textManager.GetText("pack" + (i + 1) + "Name_id"));
		}
		for (int i = 0; i < levelSelectWorld.Length; i++)
		{
			levelSelectWorld[i].bg.name = "World_" + (i + 1);
			SetText(levelSelectWorld[i].titleText, textManager.GetText(TextIds.world_id.ToString()) + " " + (i + 1));
			for (int j = 0; j < levelSelectWorld[i].levels.Length; j++)
			{
				levelSelectWorld[i].levels[j].name = "Level_" + (j + 1);
				SetText(levelSelectWorld[i].texts[j], (j + 1).ToString());
			}
		}
	}

	private void SetText(GameObject textObject, string text)
	{
		textObject.GetComponent<TextMesh>().text = text;
	}
}

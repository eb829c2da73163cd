/*
 * Keeps the menu navigation bar's texts in step with game state: the selected vehicle's name,
 * total XP and total coins. Start finds the three text objects by name and fills them, so
 * UpdateInterface and UpdatePath need Start to have run. ChangeInterfaceName starts a coroutine
 * that waits for a PathText object to appear and sets the screen title. It then either blanks the
 * vehicle name for level select or refreshes all fields.
 */
using UnityEngine;
using System.Collections;

public class NavigationBarScript : MonoBehaviour
{
	TextMesh experienceText, coinsText, truckNameText, pathText;
	// Use this for initialization
	void Start ()
	{
		experienceText = GameObject.Find("ExperienceText").GetComponent<TextMesh>();
		coinsText = GameObject.Find("CoinsText").GetComponent<TextMesh>();
		truckNameText = GameObject.Find("TruckNameText").GetComponent<TextMesh>();
		UpdateInterface();
	}

	public void UpdateInterface()
	{
		// The text key is the CarTransforms enum name of the current vehicle index plus "_id".
		truckNameText.text = Singleton<GameManager>.Instance.GetTextmanager().GetText((CarTransforms)MenuCarTransformManager.currentTransform + "_id");
		experienceText.text = Singleton<GameManager>.Instance.GetGameStatus().GetTotalXP().ToString();
		coinsText.text = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins().ToString();
	}

	public void ChangeInterfaceName(TextIds interfaceName, bool isLevelSelect = false)
	{
		StartCoroutine(ChangeInterfaceNameCorutine(interfaceName, isLevelSelect));
	}

	public void UpdatePath(string path)
	{
		truckNameText.text = path;
	}

	IEnumerator ChangeInterfaceNameCorutine(TextIds interfaceName, bool isLevelSelect)
	{
		if(pathText == null)
		{
			// Polls once per frame until an object named PathText exists, then caches it so later
			// calls skip the wait.
			while(GameObject.Find("PathText") == null)
			{
				yield return null;
			}
			pathText = GameObject.Find("PathText").GetComponent<TextMesh>();
		}
		
		pathText.text = Singleton<GameManager>.Instance.GetTextmanager().GetText(interfaceName.ToString());
		if(isLevelSelect)
		{
			truckNameText.text = string.Empty;
		}
		else
		{
			UpdateInterface();
		}
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Types lines into the TextMesh on this object, one character every framesPerCharacter frames,
/// so it also types while the game is paused (Time.timeScale 0).
/// </summary>
public class RetroPrinterScriptBasicUsingFrames : MonoBehaviour
{
	public int framesPerCharacter = 2;

	public void StartWriteText(List<string> lines)
	{
		StopAllCoroutines();
		StartCoroutine(WriteText(lines));
	}

	IEnumerator WriteText(List<string> lines)
	{
		TextMesh textMesh = GetComponent<TextMesh>();
		textMesh.text = string.Empty;
		if (lines == null)
		{
			yield break;
		}
		for (int i = 0; i < lines.Count; i++)
		{
			if (i > 0)
			{
				textMesh.text += "\n";
			}
			foreach (char character in lines[i])
			{
				textMesh.text += character;
				for (int frame = 0; frame < framesPerCharacter; frame++)
				{
					yield return null;
				}
			}
		}
	}
}

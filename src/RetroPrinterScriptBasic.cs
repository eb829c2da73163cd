using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Types lines into the TextMesh on this object, one character every delay seconds (scaled time).
/// </summary>
public class RetroPrinterScriptBasic : MonoBehaviour
{
	public float delay = 0.03f;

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
				yield return StartCoroutine(WaitForNextCharacter());
			}
		}
	}

	protected virtual IEnumerator WaitForNextCharacter()
	{
		yield return new WaitForSeconds(delay);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Types like RetroPrinterScriptBasic, one character every framesPerCharacter frames, so it also
/// types while the game is paused (Time.timeScale 0).
/// </summary>
public class RetroPrinterScriptBasicUsingFrames : RetroPrinterScriptBasic
{
	public int framesPerCharacter = 2;

	protected override IEnumerator WaitForNextCharacter()
	{
		for (int frame = 0; frame < framesPerCharacter; frame++)
		{
			yield return null;
		}
	}
}

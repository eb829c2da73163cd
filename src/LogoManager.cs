using UnityEngine;
using System;

/// <summary>
/// Shows the developer logo (instantiated by GameManager) for logoTime seconds of game time.
/// </summary>
public class LogoManager : MonoBehaviour, ILogo
{
	public float logoTime = 2f;

	public event Action onLogoAnimationComplete;

	public void ShowLogo ()
	{
		Invoke ("LogoAnimationComplete", logoTime);
	}

	private void LogoAnimationComplete ()
	{
		if (onLogoAnimationComplete != null)
			onLogoAnimationComplete ();
	}

	public void DestroyLogo ()
	{
		Destroy (GameObject.Find (Singleton<GameManager>.Instance.logo.name + "(Clone)"));
		Destroy (this);
	}
}

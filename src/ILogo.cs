/*
 * Logo animation: show it, hear when it ends, then destroy it.
 */
using System;

public interface ILogo
{
	event Action onLogoAnimationComplete;

	void ShowLogo ();

	void DestroyLogo ();
}

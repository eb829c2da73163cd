using UnityEngine;

/// <summary>
/// The menu scene's manager as GameManager hands it out (GetMenuManager).
/// </summary>
public interface IMenuController
{
	void LoadMenu(MenuInterfaces menu, GameObject oldInterface, float delay);

	void StartAnimation(AnimTriggers trigger);
}

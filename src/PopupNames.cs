// Popup prefabs under Resources/Popups/.
public enum PopupNames
{
	/// <summary>
	/// Values count from 0 in declaration order, so a name inserted above shifts the number of
	/// every later one.
	/// </summary>
	ExitConfirmation_Popup,
	FreeSkin_Popup,
	FreeUpgrade_Popup,
	InGameMenu_Popup,
	Info_PopUp,
	LevelFailedContinue_Popup,
	Rate_Popup,
	StoryTelling_Popup,
	LevelCompleted_Popup, GameCompleted_Popup, StoryTellingLevel_Popup, LevelStory_Popup, Tutorial_Popup, TutorialHeli_Popup, Shop_Popup
}

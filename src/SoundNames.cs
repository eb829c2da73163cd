// Sound clips, each AudioClip named after its value.
public enum SoundNames
{
	/// <summary>
	/// The names are kept in alphabetical order, and values count from 0 in that order, so a name
	/// inserted in place shifts the numbers after it.
	/// </summary>
	Buttons_Back,
	Buttons_Small,
	Collect_Experience,
	HUD_ButtonPause,
	HUD_ButtonTransform,
	LS_Music,
	LS_RotatePanel,
	Sett_ButtonArrow_Click,
	Sett_ButtonBig_Click,
	Shop_Page,
	Skins_SkinConfirmation,
	TS_Music,
	U1_Music,
	U2_Music,
	U2_PopUp_UpgradesSkinsDetails,
	U2_UpgradeConfirmation,
	VO_Story1,
	VO_Story2,
	VO_Story3,
	VO_Story4,
	VO_Story5,
	VO_Story6
}

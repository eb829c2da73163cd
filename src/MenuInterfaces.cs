// Menu prefabs under Resources/MenuInterfaces/.
public enum MenuInterfaces
{
	TitleScreen,
	Upgrades1,
	Upgrades2,
	Upgrades2_Preview,
	Skins,
	Shop,
	Settings,
	LevelSelect
}

// Scenes loaded by name.
public enum SceneNames
{
	Garage_Small,
	IntroCinematic,
	Level1,
	TitleScreen
}

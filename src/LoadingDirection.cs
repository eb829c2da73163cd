// The possible loading directions of a new scene.
public enum LoadingDirection
{
	Default,
	TopToBottom
}

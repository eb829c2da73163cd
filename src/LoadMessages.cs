// Result of loading a save.
public enum LoadMessages
{
	SAVE_LOADED_WELL,
	SAVE_CORRUPTED
}

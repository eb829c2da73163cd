// Result of setting a language.
public enum LanguageMessages
{
	LANGUAGE_SET_WELL,
	LANGUAGE_NOT_FOUND
}

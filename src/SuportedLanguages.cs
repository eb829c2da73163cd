// Languages of GameTextXML, in its order; the value is stored as the saved language.
public enum SuportedLanguages
{
	EN,
	FR,
	ES,
	DE,
	IT,
	RU,
	JA,
	KO,
	ZH
}

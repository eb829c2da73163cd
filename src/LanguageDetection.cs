using System;
using System.Globalization;

public static class LanguageDetection
{
	// The device language if the game has its texts, else English.
	public static SuportedLanguages GetDeviceLanguage ()
	{
		string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant ();
		SuportedLanguages language;
		if (Enum.TryParse (code, out language) && Enum.IsDefined (typeof(SuportedLanguages), language))
			return language;
		return SuportedLanguages.EN;
	}
}

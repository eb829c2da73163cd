using UnityEngine;
using System.Collections.Generic;

public interface IMultilanguage
{
	void ReadXML (string resourceName);

	void SetCurrentLanguage (SuportedLanguages language);

	string GetText (string id);

	//writes the text into textMesh, broken into lines that fit its box
	void GetTextToMatchCollider (string id, TextMesh textMesh);

	//the text broken into lines that fit textMesh's box, for typing out line by line
	List<string> GetTextToMatchColliderTypeWriter (string id, TextMesh textMesh);
}

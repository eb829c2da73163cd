using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Game texts in every supported language, read from a plain XML resource:
/// &lt;texts&gt;&lt;text id="buy_id" EN="Buy" FR="Acheter" .../&gt;...&lt;/texts&gt;
/// Texts are cut into lines that fit the TextMesh's box: its BoxCollider's size.x, in the same
/// local units as characterSize. A character is taken as half a characterSize wide, a wide
/// (CJK) character as a whole one. A text without a BoxCollider is not cut.
/// </summary>
public class TextManager : IMultilanguage
{
	public static SuportedLanguages currentLanguage = SuportedLanguages.EN;

	//id -> text per language, indexed by SuportedLanguages
	private Dictionary<string, string[]> texts = new Dictionary<string, string[]> ();

	public void ReadXML (string resourceName)
	{
		TextAsset asset = Resources.Load (resourceName) as TextAsset;
		XmlDocument document = new XmlDocument ();
		document.LoadXml (asset.text);
		string[] languages = System.Enum.GetNames (typeof(SuportedLanguages));
		foreach (XmlNode node in document.DocumentElement.ChildNodes) {
			XmlElement element = node as XmlElement;
			if (element == null)
				continue;
			string[] values = new string[languages.Length];
			for (int i = 0; i < languages.Length; i++)
				values [i] = element.GetAttribute (languages [i]);
			texts [element.GetAttribute ("id")] = values;
		}
	}

	public void SetCurrentLanguage (SuportedLanguages language)
	{
		currentLanguage = language;
	}

	//the text in the current language, or in English if it has no translation; the id itself if unknown
	public string GetText (string id)
	{
		string[] values;
		if (!texts.TryGetValue (id, out values)) {
			Debug.LogWarning ("No text with id " + id);
			return id;
		}
		string text = values [(int)currentLanguage];
		if (string.IsNullOrEmpty (text))
			text = values [(int)SuportedLanguages.EN];
		return text;
	}

	public void GetTextToMatchCollider (string id, TextMesh textMesh)
	{
		textMesh.text = string.Join ("\n", GetTextToMatchColliderTypeWriter (id, textMesh).ToArray ());
	}

	public List<string> GetTextToMatchColliderTypeWriter (string id, TextMesh textMesh)
	{
		float maxWidth = float.MaxValue;
		BoxCollider box = textMesh.GetComponent<BoxCollider> ();
		if (box != null && textMesh.characterSize > 0)
			maxWidth = box.size.x / (textMesh.characterSize * 0.5f);

		List<string> lines = new List<string> ();
		foreach (string paragraph in GetText (id).Split ('\n')) {
			string line = string.Empty;
			foreach (string word in paragraph.Split (' ')) {
				string candidate = line.Length == 0 ? word : line + " " + word;
				if (Width (candidate) <= maxWidth) {
					line = candidate;
					continue;
				}
				if (line.Length > 0)
					lines.Add (line);
				line = word;
				//a word wider than the box (or a text without spaces) is cut by characters
				while (Width (line) > maxWidth && line.Length > 1) {
					int cut = 1;
					while (cut < line.Length && Width (line.Substring (0, cut + 1)) <= maxWidth)
						cut++;
					lines.Add (line.Substring (0, cut));
					line = line.Substring (cut);
				}
			}
			lines.Add (line);
		}
		return lines;
	}

	//width in half characterSizes: wide (CJK) characters count twice
	private static float Width (string text)
	{
		float width = 0;
		foreach (char c in text)
			width += c >= '\u2E80' ? 2 : 1;
		return width;
	}
}

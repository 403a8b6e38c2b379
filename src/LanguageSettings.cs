/*
 * An asset that parses a language XML from Resources/Languages into a key-to-text dictionary, and
 * keeps a list of keys added through AddKey without duplicates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

[System.Serializable]
[CreateAssetMenu]
public class LanguageSettings : ScriptableObject {
	[HideInInspector]
	public string m_selectedLanguage;

	private List<string> _keys = new List<string>();
	public List<string> Keys {
		get {
			return _keys;
		}
	}

	public void AddKey(string p_key) {
		if (_keys.Contains (p_key) == false) {
			_keys.Add (p_key);
		}
	}

	/// <summary>
	/// Picks the TextAsset whose name equals the language, e.g. "French" for SystemLanguage.French,
	/// and returns null if none matches. Each root child must be an element with a Key attribute,
	/// and keys must be unique, since Dictionary.Add throws on a repeat.
	/// </summary>
	public Dictionary<string, string> LoadLanguageXML(string p_language = null) {
		if (string.IsNullOrEmpty(p_language) == true) {
			p_language = m_selectedLanguage;
		}
		Dictionary<string, string> languageDictionary = null;

		List<TextAsset> languageXML = Resources.LoadAll<TextAsset> ("Languages/").ToList();
		TextAsset currentLanguageXML = languageXML.Find((TextAsset l) => {
			return l.name == p_language;
		});

		if (currentLanguageXML != null) {
			languageDictionary = new Dictionary<string, string> ();

			XmlDocument xmldoc = new XmlDocument ();
			xmldoc.XmlResolver = null;
			xmldoc.LoadXml (currentLanguageXML.text);
			XmlElement rootNode = xmldoc.DocumentElement;
			foreach (XmlElement textNode in rootNode.ChildNodes) {
				languageDictionary.Add (textNode.Attributes ["Key"].Value, textNode.InnerText);
			}
		}

		return languageDictionary;
	}
}

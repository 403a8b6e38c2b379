/*
 * Holds one active string table for the game and looks keys up in it. Init loads the table lazily
 * on the first lookup or CurrentLanguage read. It tries the device language first and falls back
 * to the default language when that has no XML. LanguageSettings is loaded from Resources on first
 * access and does the XML parsing. Lookups return the key itself when there is no table or no
 * entry for that key.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager {
	/// <summary>
	/// Default language to use when no language is set
	/// </summary>
	private static SystemLanguage defaultLanguage = SystemLanguage.English;

	public static SystemLanguage DefaultLanguage {
		set {
			if (value != defaultLanguage) {
				defaultLanguage = value;
			}
		}

		get {
			return defaultLanguage;
		}
	}

	/// <summary>
	/// Current language enabled in the game
	/// </summary>
	private static SystemLanguage currentSystemLanguage = SystemLanguage.Unknown;

	public static SystemLanguage CurrentLanguage {
		get {
			Init();
			return currentSystemLanguage;
		}
	}

	private static LanguageSettings languageSettings;

	public static LanguageSettings LanguageSettings {
		get {
			if (languageSettings == null) {
				// Requires a LanguageSettings asset named LanguageSettings in a Resources folder;
				// an empty selected language is filled with the default language's name.
				languageSettings = Resources.Load ("LanguageSettings") as LanguageSettings;
				if (string.IsNullOrEmpty (languageSettings.m_selectedLanguage) == true) {
					languageSettings.m_selectedLanguage = DefaultLanguage.ToString ();
				}
			}

			return languageSettings;
		}
	}

	private static Dictionary<string, string> _languageDictionary;

	/// <summary>
	/// Switches language explicitly; if no XML matches, the previous table stays loaded.
	/// </summary>
	public static void SetLanguage (SystemLanguage language) {
		currentSystemLanguage = language;
		Dictionary<string, string> languageDictionary = LanguageSettings.LoadLanguageXML (currentSystemLanguage.ToString ());
		if (languageDictionary != null) {
			_languageDictionary = languageDictionary;
		}
	}

	/// <summary>
	/// Does nothing once a table is loaded; while none loads, each call retries both the device and
	/// the default language.
	/// </summary>
	public static void Init() {
		if (_languageDictionary == null) {
			currentSystemLanguage = Application.systemLanguage;
			Dictionary<string, string> languageDictionary = LanguageSettings.LoadLanguageXML (currentSystemLanguage.ToString ());
			if (languageDictionary != null) {
				_languageDictionary = languageDictionary;
			}
		}
		if (_languageDictionary == null) {
			currentSystemLanguage = defaultLanguage;
			Dictionary<string, string> languageDictionary = LanguageSettings.LoadLanguageXML (currentSystemLanguage.ToString ());
			if (languageDictionary != null) {
				_languageDictionary = languageDictionary;
			}
		}
	}

	public static bool HasStringForKey(string p_key) {
		Init();

		if (string.IsNullOrEmpty (p_key) == true) {
			return false;
		}

		if (_languageDictionary != null && _languageDictionary.ContainsKey(p_key) == true) {
			return true;
		}

		return false;
	}

	public static string GetStringForKey(string p_key) {
		Init ();

		if (string.IsNullOrEmpty (p_key) == true) {
			return string.Empty;
		}

		// Missing tables and missing keys both return the key text unchanged, so untranslated text
		// shows its key.
		if (_languageDictionary == null) {
			return p_key;
		}

		if (_languageDictionary.ContainsKey(p_key) == true) {
			return _languageDictionary [p_key];
		}

		return p_key;
	}
}

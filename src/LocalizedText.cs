/*
 * A UI Text that, when m_Localized is set, replaces its own text with a translation and keeps the
 * original text as the key. The first Localize captures the key from the text, so later calls
 * translate the key rather than the already translated text. RevertKey and OnDestroy put the key
 * text back.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/LocalizedText", 11)]
public class LocalizedText : Text {
	public bool m_Localized = false;

	private string m_key;
	/// <summary>
	/// Before the first Localize this returns the current text, which is what becomes the key.
	/// </summary>
	public string Key {
		get {
			if (string.IsNullOrEmpty (m_key) == false) {
				return m_key;
			}
			return text;
		}
	}

	private bool m_isLocalized = false;
	public bool IsLocalized {
		get {
			return m_isLocalized;
		}
	}

	private void Awake() {
		if (m_Localized == true && string.IsNullOrEmpty (text) == false) {
			Localize ();
		}
	}

	private void OnDestroy () {
		RevertKey ();
	}

	[ExecuteInEditMode]
	public void Localize() {
		if (m_Localized == true) {
			if (string.IsNullOrEmpty (m_key) == true) {
				m_key = this.text;
			}

			text = LanguageManager.GetStringForKey (m_key);
			m_isLocalized = true;
		}
	}

	[ExecuteInEditMode]
	public void RevertKey() {
		if (m_Localized == true) {
			if (string.IsNullOrEmpty (m_key) == false) {
				text = m_key;
			}
			m_isLocalized = false;
		}
	}

	/// <summary>
	/// Copies style and text only; m_key is untouched, so an already captured key still takes
	/// precedence on the next Localize.
	/// </summary>
	public void CopyValuesFromText(Text p_copyTextValue) {
		if (p_copyTextValue != null) {
			this.text = p_copyTextValue.text;
			this.alignment = p_copyTextValue.alignment;
			this.color = p_copyTextValue.color;
			this.material = p_copyTextValue.material;
			this.font = p_copyTextValue.font;
			this.fontSize = p_copyTextValue.fontSize;
			this.fontStyle = p_copyTextValue.fontStyle;
			this.resizeTextForBestFit = p_copyTextValue.resizeTextForBestFit;
			this.resizeTextMaxSize = p_copyTextValue.resizeTextMaxSize;
			this.resizeTextMinSize = p_copyTextValue.resizeTextMinSize;
			this.supportRichText = p_copyTextValue.supportRichText;
		}
	}
}

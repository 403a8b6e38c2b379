/*
 * Sets the assigned Text to the key's localized string once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localize : MonoBehaviour {
	public Text m_text;
	public string m_key;

	private void Awake() {
		m_text.text = LanguageManager.GetStringForKey (m_key);
	}
}

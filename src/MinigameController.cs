/*
 * Shows the minigame price and remaining cost, and enables the minigame button when a skin is
 * available and the currency covers the price. Availability is recomputed on start, on enable and
 * on every currency update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class MinigameController : MonoBehaviour {
	public Text m_text;
	public GameObject m_button;
	public ButtonDisplay m_buttonDisplay;
	/// <summary>
	/// FormerlySerializedAs keeps values saved under the old field names.
	/// </summary>
	[FormerlySerializedAs("m_textFishing")]
	public Text m_textMinigame;
	[FormerlySerializedAs("m_priceFishing")]
	public Text m_priceMinigame;

	private bool _minigameAvailable;

	private void Start () {
		NotificationSystem.Subscribe (this);

		UpdateDisplay ();
	}

	/// <summary>
	/// Refreshes whenever the object is re-enabled, not only on currency events.
	/// </summary>
	private void OnEnable() {
		UpdateDisplay ();
	}

	public void HandleEvent(CurrencyUpdateEvent p_event) {
		UpdateDisplay ();
	}

	public void OpenMinigame() {
		if (_minigameAvailable == true) {
			// Does nothing unless a skin was available and affordable at the last display update.
			SceneSystem.Load ("SceneMinigame");
		}
	}

	public void UpdateDisplay() {
		// Computed again on each currency update, so the button follows the currency.
		_minigameAvailable = MinigameSystem.SkinAvailable() && Obdevel.Game.User.m_currency >= Obdevel.Game.Data.m_priceMinigame;

		if (m_text != null) {
			// [X] becomes the shortfall: a price of 100 with 30 currency shows 70.
			m_text.text = LanguageManager.GetStringForKey ("minigame.next").Replace ("[X]", (Obdevel.Game.Data.m_priceMinigame - Obdevel.Game.User.m_currency).ToString ());
		}

		if (m_textMinigame != null) {
			m_textMinigame.text = LanguageManager.GetStringForKey ("minigame.available").Replace ("[X]", Obdevel.Game.Data.m_priceMinigame.ToString ());
		}

		if (m_priceMinigame != null) {
			m_priceMinigame.text = Obdevel.Game.Data.m_priceMinigame.ToString ();
		}

		if (m_button != null) {
			m_button.SetActive (_minigameAvailable);
		}

		if (m_buttonDisplay != null) {
			m_buttonDisplay.SetEnable (_minigameAvailable);
		}
	}
}

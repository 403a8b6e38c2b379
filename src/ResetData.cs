/*
 * Offers menu actions that reset the user and reload the game scene, add 5000 currency, or open
 * the minigame scene.
 */
using Obdevel;
using UnityEngine;
using UnityEngine.EventSystems;

public class ResetData : MonoBehaviour
{
    public GameObject m_confirmPopup;

    public void DisplayPopup()
    {
        m_confirmPopup.SetActive(true);
    }

    public void HidePopup()
    {
        m_confirmPopup.SetActive(false);
    }

    public void Reset()
    {
        Game.ResetUser();
		SceneSystem.Load("SceneGame");
    }

    public void AddCurrency()
    {
        // The update event is published after the change, so listeners read the new amount.
        Game.User.AddCurrency(5000);
        NotificationSystem.Publish(new CurrencyUpdateEvent());
    }

    public void Minigame()
    {
        SceneSystem.Load("SceneMinigame");
    }
}

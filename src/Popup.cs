/*
 * Shows and closes popups, announcing each with PopupDisplayEvent or PopupHideEvent and optionally
 * blurring the screen behind.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PopupDisplayEvent
{

}

public class PopupHideEvent
{

}

public class Popup : MonoBehaviour
{
    public GameObject m_popup;
    public bool m_blur = true;

    public void DisplayPopup()
    {
        NotificationSystem.Publish(new PopupDisplayEvent());

        if (m_blur)
        {
            BlurSystem.BlurScreen(BlurMode.Normal);
        }

        // DisplayPopup instantiates the m_popup prefab, not this object, while Close destroys this
        // object.
        Instantiate(m_popup);
    }

    public void Close()
    {
        NotificationSystem.Publish(new PopupHideEvent());

        if (m_blur)
        {
            BlurSystem.BlurStop();
        }

        Destroy(this.gameObject);
    }

    public static void ClosePopup(Transform p_transform)
    {
        NotificationSystem.Publish(new PopupHideEvent());

        // The static ClosePopup stops the blur whatever m_blur is set to.
        BlurSystem.BlurStop();
        Destroy(p_transform.gameObject);
    }
}

/*
 * Shows the latest gameplay screenshot in a preview panel and shares the score. On enable it loads
 * the sprite from ScreenshotSystem and animates the preview in. ShareScore captures a share image,
 * builds a localized message with the score in place of [X], and passes it with the saved PNG path
 * to NativeShare. Update runs a small state machine. Hide starts only from Idle and Appear only
 * from Hide, and the animations finish in Hide, which deactivates the object, or in Idle.
 * ShareScoreEvent is published once per component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScreenshotController : MonoBehaviour
{
    public Image m_image;
    public bool m_scale;

    public GameObject m_share;
    public RectTransform m_preview;
    public Transform m_previewRoot;

    private PreviewState _state;
    private bool _notificationSent;
    /// <summary>
    /// Makes the sprite load only once, so later enables keep showing the first screenshot.
    /// </summary>
    private bool _init;

    public void OnEnable()
    {
        UpdateDisplay();
        Appear();
    }

    public void UpdateDisplay()
    {
        if (m_image != null && !_init)
        {
            _init = true;

            var sprite = ScreenshotSystem.GetSprite();

            if (m_scale)
            {
                // Scaling Y by height over width keeps the sprite's aspect; a 1080 by 1920 sprite
                // gives a scale of (1, 1.78, 1).
                m_image.transform.localScale = new Vector3(1.0f, sprite.rect.size.y / sprite.rect.size.x, 1.0f);
            }

            m_image.sprite = sprite;
        }
    }

    public void ShareScore()
    {
        // Share requests made during an animation are ignored.
        if (_state != PreviewState.AnimationAppear && _state != PreviewState.AnimationHide)
        {
            if (gameObject.activeInHierarchy)
            {
                Appear();
            }
            else
            {
                // Activating the object runs OnEnable, which calls Appear, so both branches start
                // the appear animation.
                gameObject.SetActive(true);
            }

            if (m_share != null)
            {
                // With a share prefab, that prefab is the capture source; without one, the
                // main-camera capture refills the preview texture.
                ScreenshotSystem.CaptureScreenshot(m_share);
            }
            else
            {
                ScreenshotSystem.CaptureScreenshot();
            }

            var text = LanguageManager.GetStringForKey("share.score").Replace("[X]", GameController.Score.ToString());
            NativeShare.Share(text, ScreenshotSystem.FilePath(), 1.0f);

            if(_notificationSent == false)
            {
                _notificationSent = true;
                NotificationSystem.Publish(new ShareScoreEvent());
            }
        }
    }

    //PROCEDURAL//

    private void Update()
    {
        if (_state == PreviewState.AnimationHide)
        {
            // Each frame covers a share of the remaining distance (about 6.7% at 60 fps), so the
            // motion eases out and never quite arrives; the thresholds below snap it to the end.
            m_preview.position = Vector3.Lerp(m_preview.position, m_previewRoot.position, Time.deltaTime * 4.0f);
            m_preview.localScale = Vector3.Lerp(m_preview.localScale, Vector3.zero, Time.deltaTime * 4.0f);

            // Hiding ends once the scale drops below 0.2, and then the object is deactivated.
            if (m_preview.localScale.x < 0.2f)
            {
                m_preview.localScale = Vector3.zero;
                _state = PreviewState.Hide;

                gameObject.SetActive(false);
            }
        }
        else if (_state == PreviewState.AnimationAppear)
        {
            // Appearing moves by anchored position, while hiding moves by world position.
            m_preview.anchoredPosition = Vector2.Lerp(m_preview.anchoredPosition, Vector2.zero, Time.deltaTime * 4.0f);
            m_preview.localScale = Vector3.Lerp(m_preview.localScale, Vector3.one, Time.deltaTime * 4.0f);

            if (m_preview.localScale.x > 0.99f)
            {
                m_preview.localScale = Vector3.one;
                _state = PreviewState.Idle;
            }
        }
    }

    public void Hide()
    {
        if (m_preview != null && _state == PreviewState.Idle)
        {
            _state = PreviewState.AnimationHide;
        }
    }

    public void Appear()
    {
        if (m_preview != null && _state == PreviewState.Hide)
        {
            _state = PreviewState.AnimationAppear;

            m_preview.localScale = Vector3.zero;
            // Starting from zero scale at the root position makes the preview grow out of
            // m_previewRoot.
            m_preview.position = m_previewRoot.position;
        }
    }
}

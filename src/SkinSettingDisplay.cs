/*
 * Shows one SkinSetting in a cell or panel: name, rarity label and colour, special hint, new
 * marker and an optional SkinDisplay preview. An unowned skin can appear in an unknown state that
 * tints it and, for Special skins, masks the name. Share renders the skin into a shared template,
 * captures a screenshot and passes it to NativeShare.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Published after a share; it carries no data.
/// </summary>
public class ShareSkinEvent { }

public class SkinSettingDisplay : MonoBehaviour
{
    public Animation m_animation;
    public Text m_name;
    public Text m_rarity;
    public Text m_specialHint;
    public GameObject m_new;
    public bool m_displayUnknownState;
    public Image m_image;
    public Color m_colorUnknownState;
    public Color m_colorTextUnknownState;

    private SkinSetting _setting;
    private bool _newSkin;
    private bool _unknownState;
    public SkinDisplay m_display;

    public void Share()
    {
        // Fills the shared template with this skin before the screenshot is taken.
        Obdevel.Game.Data.m_shareSkin.GetComponent<SkinSettingDisplay>().SetSetting(_setting);
        ScreenshotSystem.CaptureScreenshot(Obdevel.Game.Data.m_shareSkin);
        // "[X]" in the localized text is replaced with the skin name.
        string str = LanguageManager.GetStringForKey("share.skin").Replace("[X]", _setting.m_name);
        NativeShare.Share(str, ScreenshotSystem.FilePath(), 0.25f);

        NotificationSystem.Publish(new ShareSkinEvent());
    }

    public void SetSetting(SkinSetting p_setting)
    {
        // The animation replays on every call, while the state below is recomputed only when the
        // setting changes.
        if(m_animation != null)
        {
            m_animation.Rewind();
            m_animation.Play();
        }

        if (_setting != p_setting)
        {
            _setting = p_setting;
            // New means not owned at the moment the setting is assigned; a later purchase shows
            // only after a different setting is set.
            _newSkin = !Obdevel.Game.User.m_skins.Contains(_setting.m_id);
            // Unknown state needs m_displayUnknownState on this display and an unowned skin.
            _unknownState = m_displayUnknownState && _newSkin;

            if (m_display != null)
            {
                m_display.SetSkin(_setting);
            }

            UpdateDisplay();
        }
    }

    /// <summary>
    /// Hides only the preview and the image; texts and badges keep their state.
    /// </summary>
    public void Hide(bool p_hide)
    {
        if(m_display != null)
        {
            m_display.gameObject.SetActive(!p_hide);
        }

        if(m_image != null)
        {
            m_image.enabled = !p_hide;
        }
    }
    
    private void UpdateDisplay()
    {
        if (_setting != null)
        {
            if (m_new != null)
            {
                m_new.SetActive(_newSkin);
            }

            if (m_name != null)
            {
                // Only unknown Special skins have their name masked.
                if (_unknownState && _setting.m_availability == Availability.Special)
                {
                    m_name.text = "???";
                }
                else
                {                
                    m_name.text = _setting.m_name;
                }

                if(!_unknownState)
                {
                    m_name.color = Color.white;
                }
                else
                {
                    m_name.color = m_colorTextUnknownState;
                }
            }

            if (m_rarity != null)
            {
                m_rarity.text = _setting.LocalizedRarity;
                m_rarity.gameObject.SetActive(_setting.m_rarity != Rarity.Common);
                m_rarity.color = _setting.ColorRarity;
            }

            if (m_specialHint != null)
            {
                m_specialHint.text = _setting.Hint;
            }

            // Tint is white when known, m_colorUnknownState for unknown skins, and black for
            // unknown Special skins.
            Color c = Color.white;

            if (_unknownState)
            {
                if (_setting.m_availability != Availability.Special)
                {
                    c = m_colorUnknownState;
                }
                else
                {
                    c = Color.black;
                }
            }

            if (m_image != null)
            {
                // Re-enables the image, so an update undoes an earlier Hide(true).
                m_image.enabled = true;
                m_image.color = c;
            }

            if (m_display != null)
            {
                m_display.SetTintColor(c);
            }
        }
    }
}

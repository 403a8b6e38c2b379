/*
 * Draws a skin on a snail model and on UI images. SetSkin loads the skin's body texture and sprite
 * sheet from Resources by id, and UpdateDisplay hands those sprites, the tint and an alpha texture
 * to each assigned renderer; SetTintColor repaints with a new tint.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SkinDisplay : MonoBehaviour
{
    private Sprite[] _sprites;
    public List<SpriteRenderer> m_shells;
    public List<SpriteRenderer> m_eyes;
    public List<Image> m_images;
    public MeshRenderer m_body;
    public Image m_bodyUI;

    private Texture _bodyTexture;

    private Color _color = Color.white;

    private SkinSetting _skin;

    public bool m_useSkinSelected;

    void Awake()
    {
        if (m_body != null)
        {
            // Gives this renderer its own material copy, so the texture changes below stay off
            // other objects sharing the original.
            m_body.sharedMaterial = Instantiate(m_body.sharedMaterial);
        }    

        if(m_useSkinSelected)
        {
            // Awake and Start both apply the selected skin; the second call does nothing unless
            // GameController.Skin changed, because SetSkin skips an unchanged skin.
            SetSkin(GameController.Skin);
        }
    }

    void Start()
    {
        if (m_useSkinSelected)
        {
            SetSkin(GameController.Skin);
        }
    }

    public void SetSkin(SkinSetting p_skin)
    {
        if (_skin != p_skin)
        {
            _skin = p_skin;

            // Names use the id padded to two digits, so id 7 loads snail_body_07 and
            // snail_sprite_07.
            _bodyTexture = Resources.Load<Texture>(string.Format("snail_body_{0:00}", _skin.m_id));
            _sprites = Resources.LoadAll<Sprite>(string.Format("snail_sprite_{0:00}", _skin.m_id));

            UpdateDisplay();
        }       
    }

    public void SetTintColor(Color p_color)
    {
        _color = p_color;

        UpdateDisplay();
    }

    /// <summary>
    /// Needs SetSkin to have run so _sprites exists. Sprite order matters: image i takes sprite i,
    /// shells take sprite 0, eye i takes sprite i + 1, and the UI body takes the last one.
    /// </summary>
    private void UpdateDisplay()
    {
        for (int i = 0; i < m_images.Count; ++i)
        {
            Image img = m_images[i];

            if (img != null)
            {
                img.sprite = _sprites[i];
                img.color = _color;
            }
        }

        for (int i = 0; i < m_shells.Count; ++i)
        {
            SpriteRenderer ren = m_shells[i];

            if (ren != null)
            {
                ren.sprite = _sprites[0]; //Shell
            }
        }

        for (int i = 0; i < m_eyes.Count; ++i)
        {
            SpriteRenderer ren = m_eyes[i];

            if (ren != null)
            {
                ren.sprite = _sprites[i + 1]; //Eyes
            }
        }

        if(m_bodyUI != null)
        {
            m_bodyUI.sprite = _sprites[_sprites.Length - 1];//UI
        }

        if(m_body != null)
        {
            m_body.sharedMaterial.mainTexture = _bodyTexture;

            // Skins without their own alpha texture use the shared default.
            if(_skin.m_alphaTex != null)
            {
                m_body.sharedMaterial.SetTexture("_AlphaTex", _skin.m_alphaTex);
            }
            else
            {
                m_body.sharedMaterial.SetTexture("_AlphaTex", Obdevel.Game.Data.m_defaultAlpha);
            }
        }
    }
}

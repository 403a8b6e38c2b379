/*
 * Button action that asks GiftSystem to unlock the skin assigned in m_skin.
 */
using Obdevel;
using UnityEngine;
using UnityEngine.UI;

public class OpenSkinUrl : MonoBehaviour
{
    public SkinSetting m_skin;

    public void Open()
    {
        GiftSystem.UnlockPromoteSkin(m_skin);
    }
}

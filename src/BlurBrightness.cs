using UnityEngine;

/// <summary>
/// The camera's blur effect settings; the renderer applies the effect while this is enabled.
/// </summary>
public class BlurBrightness : MonoBehaviour
{
    public float m_desaturate;
    public Color m_addColor;
    public Color m_multiplyColor;
}

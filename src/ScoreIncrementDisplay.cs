/*
 * Puts a given string into a TextMesh.
 */
using UnityEngine;

public class ScoreIncrementDisplay : MonoBehaviour
{
    public TextMesh m_textMesh;

    public void SetText(string p_text)
    {
        m_textMesh.text = p_text;
    }
}

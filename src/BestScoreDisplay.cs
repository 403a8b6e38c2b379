using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's best score: the saved one, read when the menu shows it.
/// </summary>
public class BestScoreDisplay : MonoBehaviour
{
    public Text m_text;

    private void Start()
    {
        m_text.text = Obdevel.Game.User.m_bestScore.ToString();
    }
}

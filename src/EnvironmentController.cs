/*
 * Picks an environment preset when the scene starts and writes its colours and texture into shared
 * materials. It then switches between the rain and glow effects and starts matching music. The
 * choice is kept in static fields, so reloading the scene within the same game count keeps the
 * same environment. A new count picks a different one than last time.
 */
using UnityEngine;

public class EnvironmentController : MonoBehaviour {

    public GameObject m_rainRoot;
    public GameObject m_glowRoot;
    public Material m_rain;
    public Material m_glow;
    public Material m_glowParticle;
    public Material m_background;
    public Material m_curve;
    private static int _lastIndex = -1;
    private static int _lastGameCount = -1;

    public Obdevel.EnvironmentData m_data;

    private void Start () {
        int index = _lastIndex;
        if (_lastGameCount != Obdevel.Game.User.m_gameCounter) {
            _lastGameCount = Obdevel.Game.User.m_gameCounter;
            index = Random.Range (0, m_data.m_environments.Count);
            // Rerolls so that two consecutive games never get the same environment.
            while (_lastIndex == index) {
                index = Random.Range (0, m_data.m_environments.Count);
            }
            _lastIndex = index;
        }
        // Rain falls every fourth game, for example at counts 3, 7 and 11.
        bool rain = (_lastGameCount % 4 == 3);
        Obdevel.Environment environment = m_data.m_environments[index];
        m_glow.color = environment.m_glow;
        m_background.SetColor ("_TopColor", environment.m_backgroundTop);
        m_background.SetColor ("_BottomColor", environment.m_backgroundBottom);
        m_curve.mainTexture = environment.m_curve;
        m_glowParticle.color = environment.m_glow;
        m_rain.color = environment.m_glow;
        m_rainRoot.SetActive (rain);   
        m_glowRoot.SetActive (!rain);   
        // Tilts the rain 10 to 25 degrees, either clockwise or counter-clockwise.
        m_rainRoot.transform.Rotate (0f, 0f, Random.Range (10f, 25f) * Mathf.Sign(Random.Range (-1f, 1f)));
        if (rain) {
            AudioSystem.PlayMusic ("Rain");
        } else {
            AudioSystem.PlayMusic (environment.m_audio);
        }
    }
}

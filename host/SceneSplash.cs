// SceneSplash, the first scene: the systems both scenes hold, and a splash that loads SceneGame after a moment.
using static SceneGame;

public static class SceneSplash
{
    public static void Build()
    {
        Systems();
        var load = Add<LoadScene>("Splash");
        load.m_sceneName = "SceneGame";
        load.m_autoLoad = 1f;
    }
}

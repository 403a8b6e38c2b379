/// <summary>
/// Mission messages: reset and stack updates signal by type alone, while update, success and
/// failure carry the affected Mission.
/// </summary>
public class MissionResetEvent
{

}

public class MissionUpdateEvent
{
    public Mission m_mission;
    /// <summary>
    /// False for per-frame travel and score updates, so MissionProgressionDisplay skips the sound.
    /// </summary>
    public bool m_audio = true;

    public MissionUpdateEvent(Mission p_mission, bool p_audio = true)
    {
        m_audio = p_audio;
        m_mission = p_mission;
    }
}

public class MissionSuccessEvent
{
    public Mission m_mission;

    public MissionSuccessEvent(Mission p_mission)
    {
        m_mission = p_mission;
    }
}

public class MissionFailureEvent
{
    public Mission m_mission;

    public MissionFailureEvent(Mission p_mission)
    {
        m_mission = p_mission;
    }
}

public class MissionStackUpdateEvent
{

}

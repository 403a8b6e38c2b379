/// <summary>
/// Message carrying the new pause state, published by PauseMenu.
/// </summary>
public class PauseEvent
{
    public PauseState m_state;
    public PauseEvent(PauseState p_state)
    {
        m_state = p_state;
    }
}

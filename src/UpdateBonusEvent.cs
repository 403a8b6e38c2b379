/// <summary>
/// Message carrying whether a bonus is now enabled or disabled.
/// </summary>
public class UpdateBonusEvent
{
    public bool m_enabled;

    public UpdateBonusEvent(bool p_enabled)
    {
        m_enabled = p_enabled;
    }
}

/// <summary>
/// Message with a flag telling whether the shield is being removed.
/// </summary>
public class UpdateShieldEvent
{
    public bool m_removeShield;

    public UpdateShieldEvent(bool p_removeShield)
    {
        m_removeShield = p_removeShield;
    }
}

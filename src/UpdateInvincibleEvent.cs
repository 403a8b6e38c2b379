/// <summary>
/// Message carrying the new invincibility state as a single flag.
/// </summary>
public class UpdateInvincibleEvent
{
    public bool m_invincible;

    public UpdateInvincibleEvent(bool p_invincible)
    {
        m_invincible = p_invincible;
    }
}

/// <summary>
/// Plain event payload classes; only NewSkinEvent holds data, the unlocked skin's id and its unlock
/// type.
/// </summary>
public class MinigameStartEvent {
	public MinigameStartEvent() {
	}
}

public class NewSkinEvent {
	public int m_id;
	public SkinUnlockType m_type;

	public NewSkinEvent(SkinUnlockType p_type, int p_id) {
		m_type = p_type;
		m_id = p_id;
	}
}

public class RetryMinigamePayEvent {
}

public class RetryMinigameFreeEvent {
}

/// <summary>
/// One mission as authored in GameData.
/// </summary>
[System.Serializable]
public class MissionData {
	public string m_name;
	/// <summary>
	/// 1 normal, 2 hard, 3 expert.
	/// </summary>
	public int m_difficulty;
	public MissionType m_type;
	public MissionGoal m_goal;
	public int m_goalValue;
	/// <summary>
	/// Seconds, for SessionWithTimer.
	/// </summary>
	public int m_timer;
	public bool m_conditionSkin;
	/// <summary>
	/// Currency paid on claim.
	/// </summary>
	public int m_reward;
}

/*
 * Lets a UI action open the social leaderboard through SocialGameSystem.
 */
using UnityEngine;

public class Leaderboard : MonoBehaviour {
	public void Open() {
		SocialGameSystem.ShowLeaderboard ();
	}
}

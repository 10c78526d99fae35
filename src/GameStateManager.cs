using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State shared by the menus, the friends window and the graph calls.
/// </summary>
public static class GameStateManager {

	public static bool          m_bShowInviteView;
	public static InviteFriends m_friends;
	public static int           m_nUIIndex;         // 0: invite friends, 1: ranking
	public static bool          m_bLoadedFriends;

	// Graph user records: friends who play first, then invitable friends.
	public static List<object> Friends = new List<object>();
	public static Dictionary<string, Texture> FriendImages = new Dictionary<string, Texture>();
	// Score entries: { score, user { id, name } }.
	public static List<object> Scores = new List<object>();

	public static int HighScore;
	public static int Score;
}

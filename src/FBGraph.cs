/*
 * Sends graph queries for the player, friends who play, invitable friends and the app's scores,
 * and stores each answer in GameStateManager. The two friend lists are kept in private fields and
 * merged after either answers. m_bLoadedFriends turns true only once friends, invitable friends
 * and scores have each answered. Each stored answer redraws the friends window if it is meant to
 * be shown and is active. Failed or cancelled list and score answers are logged and change
 * nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Graph queries for the friends window. Each answer is stored in GameStateManager, and the window
/// redraws when it is open.
/// </summary>
public static class FBGraph {

	private static List<object> s_playing;      // friends who play
	private static List<object> s_invitable;
	private static bool         s_bScores;

	public static void GetPlayerInfo()
	{
		FB.API("/me?fields=id,first_name,name", HttpMethod.GET, delegate(IGraphResult result)
		{
			if (!answered(result))
				return;
			// The id is read as a string, and the picture that loads is stored under that same id
			// in FriendImages.
			string id = result.ResultDictionary["id"] as string;
			Debug.Log("Facebook player: " + result.ResultDictionary["name"]);
			LoadFriendImgFromID(id, delegate(Texture picture)
			{
				if (picture != null)
					GameStateManager.FriendImages[id] = picture;
			});
		});
	}

	public static void GetFriends()
	{
		getFriendList("/me/friends?fields=id,first_name,name,picture&limit=100", delegate(List<object> data) { s_playing = data; });
	}

	public static void GetInvitableFriends()
	{
		getFriendList("/me/invitable_friends?fields=id,first_name,name,picture&limit=100", delegate(List<object> data) { s_invitable = data; });
	}

	private static void getFriendList(string query, Action<List<object>> store)
	{
		FB.API(query, HttpMethod.GET, delegate(IGraphResult result)
		{
			if (!answered(result))
				return;
			// A missing or non-list data field stores an empty list, so that list still counts as
			// answered for m_bLoadedFriends.
			store(result.ResultDictionary["data"] as List<object> ?? new List<object>());
			mergeFriends();
		});
	}

	public static void GetScores()
	{
		FB.API("/app/scores?fields=score,user", HttpMethod.GET, delegate(IGraphResult result)
		{
			if (!answered(result))
				return;
			GameStateManager.Scores = result.ResultDictionary["data"] as List<object> ?? new List<object>();
			s_bScores = true;
			stored();
		});
	}

	public static void LoadFriendImgFromID(string id, Action<Texture> callback)
	{
		FB.API("/" + id + "/picture?type=square&height=128&width=128", HttpMethod.GET, delegate(IGraphResult result)
		{
			// On any error the callback gets null instead of a texture, so callers test for null
			// rather than reading the error.
			callback(string.IsNullOrEmpty(result.Error) ? result.Texture : null);
		});
	}

	// Friends who play come first, then invitable friends; each friend is listed once.
	private static void mergeFriends()
	{
		List<object> friends = new List<object>();
		HashSet<string> ids = new HashSet<string>();
		foreach (List<object> list in new List<object>[] { s_playing, s_invitable })
		{
			if (list == null)
				continue;
			foreach (object friend in list)
			{
				// The first record with a given id wins, so a friend in both lists keeps the
				// playing record. Records without a string id all share the null key, so only the
				// first of them is kept.
				if (ids.Add(((Dictionary<string, object>)friend)["id"] as string))
					friends.Add(friend);
			}
		}
		GameStateManager.Friends = friends;
		stored();
	}

	private static void stored()
	{
		// For example, after friends and scores answer but before invitable friends do,
		// s_invitable is still null and the flag stays false.
		GameStateManager.m_bLoadedFriends = s_playing != null && s_invitable != null && s_bScores;
		InviteFriends wnd = GameStateManager.m_friends;
		if (GameStateManager.m_bShowInviteView && wnd != null && wnd.gameObject.activeInHierarchy)
			wnd.RedrawUI();
	}

	private static bool answered(IResult result)
	{
		if (!string.IsNullOrEmpty(result.Error) || result.Cancelled)
		{
			Debug.Log("Graph request failed: " + (result.Cancelled ? "cancelled" : result.Error));
			return false;
		}
		return true;
	}
}

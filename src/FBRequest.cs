/*
 * Sends one app request to the given friend ids. It then reports success, meaning no error and not
 * cancelled, to the friends window held in GameStateManager.m_friends.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// App requests inviting friends to play.
/// </summary>
public static class FBRequest {

	public static void RequestPlay(List<string> to)
	{
		FB.AppRequest("Come and run with me!", to, null, null, null, "", "Play with me", delegate(IAppRequestResult result)
		{
			bool success = string.IsNullOrEmpty(result.Error) && !result.Cancelled;
			Debug.Log("RequestPlay: " + (success ? result.RawResult : result.Error));
			GameStateManager.m_friends.responseInvite(success);
		});
	}
}

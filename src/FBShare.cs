/*
 * Posts a score to /me/scores as a form field. Whatever the answer, it logs it and then runs the
 * optional callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Posts the player's score to the app's scores.
/// </summary>
public static class FBShare {

	public static void PostScore(int score, Action callback)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		form["score"] = score.ToString();
		FB.API("/me/scores", HttpMethod.POST, delegate(IGraphResult result)
		{
			Debug.Log("PostScore " + score + ": " + (string.IsNullOrEmpty(result.Error) ? result.RawResult : result.Error));
			if (callback != null)
				callback();
		}, form);
	}
}

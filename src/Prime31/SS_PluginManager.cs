/*
 * A lazily created single instance that logs into Facebook with profile and friends permissions,
 * initializing the SDK first when needed. After login it stores the UI index, activates the window
 * held in GameStateManager.m_friends and runs the callback. The player's picture is fetched only
 * while listening is on, which OnEnable sets and OnDisable clears. The picture goes to the
 * Menu_script found at that moment. Twitter posts open a tweet address with the message escaped.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

namespace Prime31
{
	/// <summary>
	/// Social plug-in front: Facebook login that opens the friends window, and Twitter posts.
	/// </summary>
	public class SS_PluginManager
	{
		private static SS_PluginManager s_instance;
		private bool m_bListening;

		public static SS_PluginManager Instance()
		{
			if (s_instance == null)
				s_instance = new SS_PluginManager();
			return s_instance;
		}

		// The menu on screen listens for the profile picture between these two calls.
		public void OnEnable()
		{
			m_bListening = true;
		}

		public void OnDisable()
		{
			m_bListening = false;
		}

		public void OnLogin(int nUIIndex, System.Action callback)
		{
			if (!FB.IsInitialized)
			{
				// Once Init reports the SDK ready, the same login is retried. If it does not, the
				// login ends without a callback.
				FB.Init(delegate
				{
					if (FB.IsInitialized)
						OnLogin(nUIIndex, callback);
				});
				return;
			}
			if (FB.IsLoggedIn)
			{
				onLoggedIn(nUIIndex, callback);
				return;
			}
			FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" }, delegate(ILoginResult result)
			{
				if (!string.IsNullOrEmpty(result.Error) || result.Cancelled || !FB.IsLoggedIn)
				{
					Debug.Log("Facebook login failed: " + (result.Cancelled ? "cancelled" : result.Error));
					return;
				}
				onLoggedIn(nUIIndex, callback);
			});
		}

		private void onLoggedIn(int nUIIndex, System.Action callback)
		{
			GameStateManager.m_nUIIndex = nUIIndex;
			GameStateManager.m_friends.gameObject.SetActive(true);
			if (m_bListening)
			{
				FBGraph.LoadFriendImgFromID(AccessToken.CurrentAccessToken.UserId, delegate(Texture picture)
				{
					Menu_script menu = UnityEngine.Object.FindObjectOfType<Menu_script>();
					if (m_bListening && menu != null && picture != null)
						menu.OnFacebookProfilePictureCallback(picture as Texture2D);
				});
			}
			if (callback != null)
				callback();
		}

		public void PostToTwitter(string message)
		{
			Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(message));
		}
	}
}

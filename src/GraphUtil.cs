using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Helpers for graph records: picture addresses, picture loading and score entries.
/// </summary>
public static class GraphUtil {

	/// <summary>
	/// The record's picture.data.url, or null when it has none.
	/// </summary>
	public static string DeserializePictureURL(object userObject)
	{
		object picture = field(userObject, "picture");
		object data = field(picture, "data");
		return field(data, "url") as string;
	}

	/// <summary>
	/// Loads the picture on the friends window and calls back with it, or with null on an error.
	/// </summary>
	public static void LoadImgFromURL(string id, string url, Action<Texture, string> callback)
	{
		GameStateManager.m_friends.StartCoroutine(loadImg(id, url, callback));
	}

	private static IEnumerator loadImg(string id, string url, Action<Texture, string> callback)
	{
		WWW www = new WWW(url);
		yield return www;
		callback(string.IsNullOrEmpty(www.error) ? www.texture : null, id);
	}

	public static int GetScoreFromEntry(object entry)
	{
		object score = field(entry, "score");
		return score == null ? 0 : Convert.ToInt32(score);
	}

	private static object field(object record, string name)
	{
		Dictionary<string, object> dic = record as Dictionary<string, object>;
		object value;
		if (dic == null || !dic.TryGetValue(name, out value))
			return null;
		return value;
	}
}

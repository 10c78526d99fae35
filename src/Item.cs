using UnityEngine;
using System.Collections;

/// <summary>
/// A pickup on the track; a magnet draws it in and counts it as a coin.
/// </summary>
public class Item : MonoBehaviour {

	public enum TypeItem { Coin }

	public TypeItem typeItem;

	// Units per second, twice the player's run, so the item always closes in.
	private const float absorbSpeed = 200f;

	public IEnumerator UseAbsorb(GameObject magnet)
	{
		while (true)
		{
			transform.position = Vector3.MoveTowards(transform.position, magnet.transform.position, absorbSpeed * Time.deltaTime);
			if (Vector3.Distance(transform.position, magnet.transform.position) < 1f)
			{
				GameAttribute.gameAttribute.coin++;
				gameObject.SetActive(false);
				yield break;
			}
			yield return null;
		}
	}
}

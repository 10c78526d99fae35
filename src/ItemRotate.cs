/*
 * Plays or stops the "CoinAnimation" clip on this object's Animation component.
 */
using UnityEngine;

public class ItemRotate : MonoBehaviour {

	public ItemRotate(){
	}
	
	public void PlayCoin(){
		GetComponent<Animation>().Play("CoinAnimation");
	}
	
	public void Reset(){
		GetComponent<Animation>().Stop();
	}
}

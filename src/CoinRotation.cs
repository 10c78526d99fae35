/*
 * Handles trigger entry with an empty body, so colliders entering it cause no effect.
 */
using UnityEngine;

public class CoinRotation : MonoBehaviour {
    
	void OnTriggerEnter(Collider col)
	{
		
		
    }	
	
}

/*
 * Sets isCollision once the object tagged Player reaches or passes this object's z position. The
 * flag is never cleared in this code.
 */
using UnityEngine;

public class ColliderSpawnCheck : MonoBehaviour {
	

	[SerializeField]
	public bool isCollision;
	public GameObject headParent;
	public string nameColliderHit;
	public bool checkByName = false; 
	public bool checkByTag = false;	
	public float nextPos;
	
	/// <summary>
	/// Temp Reference of Character
	/// </summary>
	private GameObject player;
	
	
	public void Update ()
	{
		// Searches by tag each frame until a Player is found, so the first z comparison happens on
		// a later frame.
		if (player == null)
		{
			this.player = GameObject.FindGameObjectWithTag("Player");
		} 
		else if (this.player.transform.position.z >= this.transform.position.z)
		{
			isCollision = true;			
		}
		
	}
	

}

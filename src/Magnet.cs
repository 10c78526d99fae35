/*
 * When a collider tagged "Item" that is a coin enters this trigger, the coin runs its absorb
 * coroutine toward this object.
 */
using UnityEngine;

public class Magnet : MonoBehaviour{
	
	public Magnet(){
	}
	
	void OnTriggerEnter(Collider col){
		if(col.tag == "Item" && col.GetComponent<Item>().typeItem == Item.TypeItem.Coin){
				col.GetComponent<Item>().StartCoroutine(col.GetComponent<Item>().UseAbsorb(this.gameObject));			
			}
		}
}

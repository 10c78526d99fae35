/*
 * Holds two train objects, a coin and a start position, which Start zeroes; add_trains runs seven
 * rounds, each picking zero to three trains and a trainType for each.
 */
using UnityEngine;

[System.Serializable]
public class NewBehaviourScript1 : MonoBehaviour {

	public GameObject train01, train02;
	public Vector3 startPos;
	public int trainType;
	public GameObject coin;

	// Use this for initialization
	public void Start () {

		startPos = Vector3.zero;
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void add_trains()
	{
	    int numberTrains;

	    for(int i=0; i<7; i++ )
	    {
	        numberTrains = Random.Range(0,4);

	        for (int j=0; j<numberTrains; j++)
	        {
	            // The integer Range excludes its upper bound, so this gives 0 or 1; each pass
	            // overwrites trainType, so only the last pick remains.
	            trainType = Random.Range(0,2);
	        }
	    }
	}
}

using UnityEngine;

[System.Serializable]
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	public void Start () {

		GetComponent<Rigidbody>().freezeRotation = true;
	
	}
	
	// Update is called once per frame
	public void Update () {

		// Velocity is overwritten every frame, so gravity and collisions never change it.
		GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 100);
		// Camera sits 5 up and 5 behind; Find returns null without a "Main Camera".
		GameObject.Find ("Main Camera").transform.position = transform.position + new Vector3 (0, 5, -5);
	}
}

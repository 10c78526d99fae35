/*
 * Holds a train still until the player is within 80 units, then moves it toward negative z by a
 * fixed random step every frame.
 */
using UnityEngine;

public class moving_train : MonoBehaviour
{
	public bool moving;
	public float forward;
	
    public void Start()
    {
        moving = false;
		// Integer Random.Range excludes 10, so the step is 0.7, 0.8 or 0.9.
		forward = Random.Range(7, 10) * 0.1f;
    }
	
	
	
    public void Update()
    {
        if (!((gameObject.transform.position.z - GameObject.FindGameObjectWithTag("Player").transform.position.z) >= 80))
        {
            moving = true;
        }
        if (moving)
        {
            Vector3 nextPos = transform.position;
            nextPos.z = transform.position.z - forward;
            transform.position = nextPos;
        }
    }
}

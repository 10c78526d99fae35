/*
 * Moves a cleaner object toward negative z once the player is near, while holding it inside a
 * window around the start of its 55.6-unit segment. Start snaps the position to a segment index,
 * picks a random speed and reads the current layout type from the add_environ object. Update then
 * uses that type to choose the window and whether to advance.
 */
using UnityEngine;

public class Cleaner_moving : MonoBehaviour
{
	public int startpos;
	public float posZ;
	public bool forward;
	public float speed;
	public int type;
	public bool moving;

	
    public void Start()
    {
		// Random.Range with ints excludes the upper bound, so speed is 0.4, 0.5, 0.6 or 0.7 units
		// per frame.
		speed = Random.Range(4, 8) * 0.1f;
        // Rounds to the nearest segment: z = 100 gives 127.8 / 55.6 = 2.3, so startpos is 2 and
        // posZ is 111.2.
        startpos = (int)((transform.position.z + 27.8f) / 55.6f);
        Quaternion _rotation = transform.rotation;
        _rotation.y = 180;
        transform.rotation = _rotation;
        posZ = startpos * 55.6f;
        type = ((Add_Environment)GameObject.Find("add_environ").GetComponent(typeof(Add_Environment))).pretype;
    }
	
	
	
    public void Update()
    {
        // Once the object is less than 56 units ahead of the player, moving latches on and is
        // never cleared here.
        if (!((gameObject.transform.position.z - GameObject.FindGameObjectWithTag("Player").transform.position.z) >= 56))
        {
            moving = true;
        }
        if (moving)
        {
            if (type == 0 || type == 5 || type == 6 || type == 7)
            {
				// With posZ 111.2, dropping below 86.2 jumps the object back to 136.2.
				if (!(transform.position.z >= (posZ - 25)))
				{
					Vector3 pos = transform.position;
					pos.z = posZ + 25;
					transform.position = pos;
				}
            }
            else
            {
                if (type == 1)
                {
					if (!(transform.position.z >= (posZ - 25)))
					{
						Vector3 pos = transform.position;
						pos.z = posZ + 25;
						transform.position = pos;
					}
                }
                else
                {
                    if (type == 2)
                    {
						if (!(transform.position.z >= (posZ - 25)))
						{
							Vector3 pos = transform.position;
							pos.z = posZ + 10;
							transform.position = pos;
						}
                    }
                    else
                    {
                        if (type == 3 || type == 4)
                        {
                            if (!(transform.position.z >= (posZ - 10)))
                            {
                                Vector3 pos = transform.position;
                                pos.z = posZ + 25;
                                transform.position = pos;
                            }
                        }
                    }
                }
                // This step sits inside the else branch, so types 0, 5, 6 and 7 get only the
                // reset, and types above 7 move without any reset.
                Vector3 nextPos = transform.position;
                nextPos.z = transform.position.z - speed;
                transform.position = nextPos;
            }
        }
    }
}

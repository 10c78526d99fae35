/*
 * Returns, in degrees, the angle from horizontal of the line between two points in the XY plane,
 * using the arctangent of rise over run.
 */
using UnityEngine;

public class CalculateAngle : MonoBehaviour {

	public static float GetAngle(Vector3 from,Vector3 to){
		Vector3 corner = Vector3.zero ;
		corner.x = to.x;
		corner.y = from.y ;
		
		float rise = to.y - corner.y ;
		float run = corner.x - from.x;
		float slope =   rise / run ;
		return RadToDegree(Mathf.Atan(slope));
	}

	public static float RadToDegree(float radians){
		return (radians *180 ) / Mathf.PI;
	}
}

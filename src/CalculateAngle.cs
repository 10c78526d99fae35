using UnityEngine;

public class CalculateAngle : MonoBehaviour {

	/// <summary>
	/// Result lies between -90 and 90 degrees and ignores z; equal x values give ±90, or NaN if the
	/// points coincide.
	/// </summary>
	public static float GetAngle(Vector3 form,Vector3 to){
		Vector3 point_ = Vector3.zero ;
		point_.x = to.x;
		point_.y = form.y ;
		
		float gk = to.y - point_.y ;
		float gm = point_.x - form.x;
		float rg =   gk / gm ;
		return RadToDegree(Mathf.Atan(rg));
	}

	public static float RadToDegree(float radius){
		return (radius *180 ) / 3.14159265359f;
	}
}

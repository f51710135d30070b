/*
 * Spins the object about its local Z axis at trunSpeed degrees per second, with the enum value 1
 * or -1 setting the sign of the turn.
 */
using UnityEngine;

public class SpecialEffectTrun : MonoBehaviour {

	public float trunSpeed=5;

	public  enum TrunDirection
	{
		Clockwise=1,							//顺时针
		AntiClockwise=-1,						//逆时针
	}

	public TrunDirection trunDirection=TrunDirection.Clockwise;


	//***************
	// Unity API
	//***************
	void Update () {
		transform.Rotate(new Vector3(0,0,1),(int)trunDirection*trunSpeed*Time.deltaTime);
	}
}

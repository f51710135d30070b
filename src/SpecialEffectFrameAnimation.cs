/*
 * Steps three transforms through 16 preset Z rotations, moving one frame each time accumulated
 * time times speed reaches 1, so speed 13 gives about 13 frames per second. The floor turns a full
 * circle in 22.5 degree steps. The edge switches between 0 and 22.5 every four frames, and the
 * arrow alternates 0 and -5 on each frame.
 */
using UnityEngine;

public class SpecialEffectFrameAnimation : MonoBehaviour 
{

	public int FrameCount = 16;
	public float speed = 13.0f;
	
	public Transform tran_Edge;
	public Transform tran_Arrow;
	public Transform tran_Floor;

	public bool Enable
	{
		get{return enabled;}
		set
		{
			enabled = value;
			// Changing Enable snaps all three to frame 0 but keeps index, so stepping carries on
			// from the frame it had reached.
			tran_Edge.localEulerAngles = edgeFrame[0];
			tran_Floor.localEulerAngles = floorFrame[0];
			tran_Arrow.localEulerAngles = arrowFrame[0];
		}
	}
	
	private Vector3[] edgeFrame = new Vector3[]{
		Vector3.zero,
		Vector3.zero,
		Vector3.zero,
		Vector3.zero,
		new Vector3(0f,0f,22.5f),
		new Vector3(0f,0f,22.5f),
		new Vector3(0f,0f,22.5f),
		new Vector3(0f,0f,22.5f),
		Vector3.zero,
		Vector3.zero,
		Vector3.zero,
		Vector3.zero,
		new Vector3(0f,0f,22.5f),
		new Vector3(0f,0f,22.5f),
		new Vector3(0f,0f,22.5f),
		new Vector3(0f,0f,22.5f)};
		
	private Vector3[] arrowFrame = new Vector3[]{
		Vector3.zero,
		new Vector3(0,0,-5f),
		Vector3.zero,
		new Vector3(0,0,-5f),
		Vector3.zero,
		new Vector3(0,0,-5f),
		Vector3.zero,
		new Vector3(0,0,-5f),
		Vector3.zero,
		new Vector3(0,0,-5f),
		Vector3.zero,
		new Vector3(0,0,-5f),
		Vector3.zero,
		new Vector3(0,0,-5f),
		Vector3.zero,
		new Vector3(0,0,-5f)};
		
	private Vector3[] floorFrame = new Vector3[]{
		new Vector3(0,0,0f),
		new Vector3(0,0,-22.5f),
		new Vector3(0,0,-45f),
		new Vector3(0,0,-67.5f),
		new Vector3(0,0,-90f),
		new Vector3(0,0,-112.5f),
		new Vector3(0,0,-135f),
		new Vector3(0,0,-157.5f),
		new Vector3(0,0,-180f),
		new Vector3(0,0,-202.5f),
		new Vector3(0,0,-225f),
		new Vector3(0,0,-247.5f),
		new Vector3(0,0,-270f),
		new Vector3(0,0,-292.5f),
		new Vector3(0,0,-315f),
		new Vector3(0,0,-337.5f)};
		
	private float time;
	private int index;

	void Update()
	{
		time += Time.deltaTime*speed;
		if(time >= 1)
		{
			// FrameCount must not exceed the 16 entries in each table, or the lookups below go out
			// of range.
			if(index >= FrameCount)
			{
				index = 0;
			}
			tran_Edge.localEulerAngles = edgeFrame[index];
			tran_Floor.localEulerAngles = floorFrame[index];
			tran_Arrow.localEulerAngles = arrowFrame[index];
			index++;
			// Time resets to zero and the excess is dropped, so a long frame still moves only one
			// step.
			time = 0;
			
		}
	
	}
	
}

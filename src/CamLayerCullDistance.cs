/*
 * Sets per-layer cull distances on the main camera once at start. They shrink to 70% on devices at
 * or below the four-gigabyte memory tier and to 90% up to the six-gigabyte tier.
 */
using UnityEngine;

public class CamLayerCullDistance : MonoBehaviour 
{ 
	public float commonDistance = 500; 
	public float[] distances = new float[32]; 
	void Start() 
	{
	    // The comparisons rely on the MemoryQuailty values being ordered from least to most
	    // memory; higher tiers keep the distances unchanged.
	    if(QuailtyManage.GetGMemoryQuality() <= MemoryQuailty.FourGMemory)
		{
			for(int i = 0;i < 32;i ++)
		    distances[i] *= 0.7f;
		}
		else if(QuailtyManage.GetGMemoryQuality() <= MemoryQuailty.SixGMemory)
		{
			for(int i = 0;i < 32;i ++)
		    distances[i] *= 0.9f;
		}
	    // A layer entry of zero uses the camera's far clip plane instead.
	    Camera.main.layerCullDistances = distances;
	} 
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor, which fills all 32
	/// layers with commonDistance.
	/// </summary>
	public void Reset() 
	{ 
		 for (int i = 0; i < 32; ++i) distances[i] = commonDistance; 
	}   
}

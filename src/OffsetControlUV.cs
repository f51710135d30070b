/*
 * Animates a sprite sheet by scaling _MainTex down to one cell and stepping its offset through a
 * precomputed cell list every tenth frame. The index wraps to the first cell after the last.
 */
using UnityEngine;

/// <summary>
/// UV offset
/// </summary>
public class OffsetControlUV : MonoBehaviour {

	// UV
	public Material material;

	public int widthCountX = 1;


	public int lengthCountY = 1;


	float intervalWidth;

	float intervalLength;

	Vector2[] offsetList;


	int index;


	// Use this for initialization
	void Start () {
		
		if(null == material) {
			material = renderer.material;
		}

		intervalWidth = 1.0f / widthCountX;
		intervalLength = 1.0f / lengthCountY;

		offsetList = new Vector2[widthCountX * lengthCountY];

		for(int i=0; i<widthCountX; i++){
			for(int j=0; j<lengthCountY; j++){
				// Both counts must be at least 1. With 2 by 2 cells the offsets are (0.5,0.5),
				// (0.5,1), (1,0.5) and (1,1).
				offsetList[lengthCountY * i + j] = new Vector2(intervalWidth * (i + 1), intervalLength * (j + 1));
			}
		}
		
		material.SetTextureScale("_MainTex", new Vector2(intervalWidth, intervalLength));
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Time.frameCount % 10 == 0) {
			if(index >= widthCountX * lengthCountY){
				index = 0;
			}
			material.SetTextureOffset("_MainTex", offsetList[index]);

			index++;
		}

	}
}

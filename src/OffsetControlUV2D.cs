/*
 * Animates an NGUI UITexture as a sprite sheet by cycling its uvRect through the cells of a
 * widthCountX by lengthCountY grid. It advances roughly speed cells per second, wrapping after the
 * last cell. Setting Enable switches the animation on or off and resets the texture to
 * showOffsetRect.
 */
using UnityEngine;

public class OffsetControlUV2D : MonoBehaviour {
	
	// UV
	public UITexture uiTexture;
	

	public int widthCountX = 1;
	

	public int lengthCountY = 1;


	public int speed = 10;

	public Rect showOffsetRect;

	float intervalWidth;
	
	float intervalLength;
	
	Rect[] offsetList;
	
	
	int index;

	float time;


	public bool Enable{
		set{
			enabled = value;	
			uiTexture.uvRect = showOffsetRect;
		}
		get{
			return enabled;
		}
	}

	// Use this for initialization
	void Awake () {
		
		// Without a texture the component disables itself, so Update never runs.
		if(null == uiTexture) {
			enabled = false;
			return;
		}
		
		intervalWidth = 1.0f / widthCountX;
		intervalLength = 1.0f / lengthCountY;
		
		offsetList = new Rect[widthCountX * lengthCountY];
		
		for(int i=0; i<widthCountX; i++){
			for(int j=0; j<lengthCountY; j++){
				// With 2 by 2 cells the rects start at (0,0), (0,0.5), (0.5,0) and (0.5,0.5), each
				// 0.5 wide and high.
				offsetList[lengthCountY * i + j] = new Rect(intervalWidth * i, intervalLength * j, intervalWidth, intervalLength);
			}
		}
		
		uiTexture.uvRect = offsetList [0];
	}
	
	// Update is called once per frame
	void Update () {


		time += Time.deltaTime * speed;

		if (time >= 1) {
			if (index >= widthCountX * lengthCountY) {
				index = 0;
			}
			uiTexture.uvRect = offsetList [index];
			
			index++;

			time = 0;
		}

	}
}

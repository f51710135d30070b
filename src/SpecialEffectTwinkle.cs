/*
 * Switches the sprite between twinkleSpriteName and normalSpriteName every interval seconds; any
 * other current name switches to the twinkle name first.
 */
using UnityEngine;

public class SpecialEffectTwinkle : MonoBehaviour {

	private float hastime=0.0f;						//流逝时间
	public string normalSpriteName=string.Empty;			//参与闪烁的一种状态
	public string twinkleSpriteName=string.Empty;			//参与闪烁的另外一种状态
	public UISprite sprite;
	public float interval=0.30f;

	void Awake(){
		// This overrides any assigned sprite with this object's own UISprite; without one,
		// LateUpdate does nothing.
		sprite=gameObject.GetComponent<UISprite>();
	}
	
	void LateUpdate(){
		if(sprite!=null){
			hastime+=Time.deltaTime;
			if(hastime>interval){
				if(sprite.spriteName.Equals(twinkleSpriteName)){
					sprite.spriteName=normalSpriteName;
				}else{
					sprite.spriteName=twinkleSpriteName;
				}
				hastime=0.0f;
			}
		}
	}
}

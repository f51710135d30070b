/*
 * At the flip's midpoint, swaps the sprite to a fixed name and shows the label as "X number".
 */
using UnityEngine;

public class SpecialEffectRollingOver_CarPoint: SpecialEffectRollingOver  {
	
	public UILabel  labNumber;
	public UISprite sprTexture;
	public int	    number;
	
	public override void RollingOverOperation()
	{
		sprTexture.spriteName = "Shop_diamond4";
		NGUITools.SetActive(labNumber.gameObject,true);
		labNumber.text = "X " + number;
	}
}

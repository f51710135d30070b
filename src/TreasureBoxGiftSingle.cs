/*
 * Fills one gift cell of an opened treasure box with a count label and an icon sprite, choosing
 * the sprite from the name tables on UITreasureBoxOpen according to the gift type.
 */
using UnityEngine;
using WelveVo;

public class TreasureBoxGiftSingle : MonoBehaviour
{
	public UISprite sprSign;
	public UILabel labNumber;
	
	public void SetInfo(TreasureBoxGiftStruct treasureBoxGiftStruct)
	{
		string number = string.Empty;
		string spriteName = string.Empty;
		
		switch(treasureBoxGiftStruct.giftType)
		{
			case GiftType.Money :
			{
				number = "X " + treasureBoxGiftStruct.moneyNum;
				// Type values start at 1 and the name arrays at 0, so a money type whose value is
				// 1 reads element 0.
				spriteName = UITreasureBoxOpen.MoneySpriteNames[(int)treasureBoxGiftStruct.moneyType - 1];
				break;
			}
			case GiftType.CarPoint :
			{
				number = string.Empty;
				spriteName = UITreasureBoxOpen.CarPointSpriteNames[treasureBoxGiftStruct.carType - 1];
				break;
			}
			
			case GiftType.TechnologyPoint :
			{
				number = string.Empty;
				spriteName = UITreasureBoxOpen.TechnologyPointSpriteNames[(int)treasureBoxGiftStruct.technologyPointType - 1];
				break;
			}
				
			// An unknown gift type only logs, so the label and the sprite name are both set to
			// empty strings.
			default :
			{
				Debug.Log("What UITreasureBoxOpen????");
				break;
			}
		}
		
		labNumber.text = number;
		sprSign.spriteName = spriteName;
		sprSign.MakePixelPerfect();
	}
}

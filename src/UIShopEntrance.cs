/*
 * Gold and diamond counters with shop buttons. Each button sets UIShop's static tab and asks
 * UIControl to create the shop. The counters are drawn with digit sprites and redrawn whenever
 * PlayerPossessData reports a money change. That listener is added in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;

public class UIShopEntrance : MonoBehaviour
{
	public UIButton btnGold;
	public UIButton btnDiamond;
	
	public GameObject goldNum;
	public GameObject diamondNum;
	
	UISprite[] sprGoldNums;
	UISprite[] sprDiamondNums;
	UIControl m_uiControl;
	
	void Awake()
	{
		m_uiControl = this.gameObject.GetComponentInParent<UIControl>();
		UIEventListener.Get(btnGold.gameObject).onClick += OnClickGold;
		UIEventListener.Get(btnDiamond.gameObject).onClick += OnClickDiamond;
		if(null != goldNum)
		{
			sprGoldNums = goldNum.GetComponentsInChildren<UISprite>();
		}
		if(null != diamondNum)
		{
			sprDiamondNums = diamondNum.GetComponentsInChildren<UISprite>();
		}
		setPanelInfo();
		PlayerPossessData.RegisterOnMoneyChangeListener(setPanelInfo);
	}
	
	void OnDestroy()
	{
		PlayerPossessData.UnRegisterOnMoneyChangeListener(setPanelInfo);
	}
	
	void OnClickGold(GameObject button)
	{
		UIShop.moneyType = MoneyType.Gold;
		m_uiControl.createShop();
	}
	
	void OnClickDiamond(GameObject button)
	{
		UIShop.moneyType = MoneyType.Diamond;
		m_uiControl.createShop();
	}
	
	void setPanelInfo()
	{		
		setNumText(sprGoldNums, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
		setNumText(sprDiamondNums, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
	}
	
	/// <summary>
	/// Does nothing if the counter object was missing in Awake.
	/// </summary>
	void setNumText(UISprite[] sprNums, int value)
	{
		if(null == sprNums)
		{
			return;
		}
		int i = 0;
		string numStr = string.Empty;
		// Digits are written least significant first as "Num_" plus the digit. For 305 with four
		// sprites, that gives Num_5, Num_0, Num_3 and one empty sprite. Digits beyond the sprite
		// count are dropped.
		while(value != 0 && i < sprNums.Length)
		{
			numStr = "Num_"+value%10;
			value /= 10;
			sprNums[i++].spriteName = numStr;
		}
		for(int j = i;j<sprNums.Length;j++){
			sprNums[j].spriteName = string.Empty;
			// A value of 0 skips the loop, so the first sprite is set to Num_0 here and the rest
			// are blanked.
			if(j==0){
				sprNums[0].spriteName = "Num_0";
			}
		}
	}
}

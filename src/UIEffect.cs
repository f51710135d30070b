/*
 * Singleton that holds overlay effects and activates them on request through
 * SpecialEffectControl.SetActive.
 */
using UnityEngine;

public class UIEffect : Singleton<UIEffect> 
{
	public GameObject uiEffectWhite;

	public GameObject uiEffectBlack;

	public GameObject uiEffectMoneyShow;
	
	public UIEffectGetShow uiEffectGetShow;
	
	public UIEffectWater uiEffectWater;

	// 成就达成提示
	public UIEffectAchievement uiEffectAchievement;
		

	public UIEffectTip uiEffectTip;

	public void createEffectWhite()
	{
		SpecialEffectControl.SetActive(uiEffectWhite, true);
	}

	public void createEffectBlack()
	{
		SpecialEffectControl.SetActive(uiEffectBlack, true);
	}

	public void createEffectMoneyShow()
	{
		SpecialEffectControl.SetActive(uiEffectMoneyShow, true);
	}

	public void createEffectGetShow()
	{
		SpecialEffectControl.SetActive(uiEffectGetShow.gameObject, true);
	}
		
	public void createEffectWater()
	{
		// Activation happens only if the object is inactive, but startUpEffect is always called,
		// whether or not the effect was already showing.
		if (!uiEffectWater.gameObject.activeSelf)
		{
			SpecialEffectControl.SetActive(uiEffectWater.gameObject, true);
		}	
		
		uiEffectWater.startUpEffect();
	}

	public void createEffectAchievement()
	{
		// This only activates the banner; the text comes from ids queued through
		// UIEffectAchievement.setShowAchievement.
		if (!uiEffectAchievement.gameObject.activeSelf)
		{
			SpecialEffectControl.SetActive(uiEffectAchievement.gameObject, true);
		}
	}
}

/*
 * Builds and drives the achievement screen. CreateAchevementSingles instantiates one row prefab
 * per achievement record into the grid. Each time the screen is shown, HelpShowFront refreshes
 * every row from AchievementData and AchievementManage and starts the scroll-in effect. Closing by
 * the back button or Esc hides the panel through SpecialEffectControl, and HelpHideBack then asks
 * UIControl to build the car show screen. The row list is filled from UICarShow's Awake, so it has
 * to exist before this screen is first shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CarFactory;

public class UIAchievement : UISpecialEffectUser
{
	public UIButton btnBack;
    private enum UIAchievementButtonType
    {
        Back,
    }
    /// <summary>
    /// Records which button closed the screen so HelpHideBack can pick the next screen; Back is its
    /// only value.
    /// </summary>
    private UIAchievementButtonType currentButtonType;
    public UIScrollView m_uiScrollView;
    public AchievementUIGrid m_uiCrid;
	  
	private UIControl m_uiControl;
	
	public UnityEngine.GameObject achievementSingle;
	public ScrollViewAppear m_scrollViewAppear;

	public UnityEngine.GameObject other;

    /// <summary>
    /// Rows are kept in the same order as the list from AchievementData, and setAchievementInfo
    /// reads them back by that same index.
    /// </summary>
    private List<AchievementSingle> list_AchevementSingles = new List<AchievementSingle>();
	

	public UIShopEntrance m_uiShopEntrance;


	void  Awake ()
	{
		m_uiControl = gameObject.GetComponentInParent<UIControl>();
		

        UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
	}
	
	public void CreateAchevementSingles ()
	{
        list_AchevementSingles.Clear();
        List<AchievementStruct> listAchievements = AchievementData.GetAchievementData();
        int index = 0;
        int totalIndex = listAchievements.Count;
        for (index = 0; index < totalIndex; index++)
        {
			GameObject tempGameObject = UnityEngine.Object.Instantiate(achievementSingle) as GameObject;
			m_uiCrid.AddChild(tempGameObject.transform);
			// Rows are numbered from 1 with three digits; for example, index 0 gives
			// AchievementSingle_001 and index 11 gives AchievementSingle_012.
			tempGameObject.gameObject.name="AchievementSingle_"+string.Format("{0:000}",index+1);
 			// Position and scale are reset after the row is parented to the grid, so the prefab's
 			// own transform does not offset it before the grid lays it out.
 			tempGameObject.transform.localPosition = Vector3.zero;
			tempGameObject.transform.localScale = Vector3.one;
			AchievementSingle temp = tempGameObject.GetComponent<AchievementSingle>();
			
			

            list_AchevementSingles.Add(tempGameObject.GetComponent<AchievementSingle>());
        }
    }
    void Start()
    {
        // Lays out the grid rows that CreateAchevementSingles added.
        m_uiCrid.Reposition();
    }

    void OnEnable ()
    {
		// Esc handling follows the enabled state, so only an active achievement panel reacts to
		// Esc.
		m_uiControl.RegisterOnEscListener(OnClickEsc);
	}
	void OnDisable ()
	{
		m_uiControl.UnRegisterOnEscListener(OnClickEsc);
	}

	void OnClickEsc ()
	{
		OnClickBack(null);
	}
	void  OnClickBack (GameObject button)
	{
		currentButtonType = UIAchievementButtonType.Back;
		SpecialEffectControl.SetActive(gameObject, false,false);
	}
	
	
	void  setAchievementInfo ()
	{
        List<AchievementStruct> listAchievements = AchievementData.GetAchievementData();
        int index = 0;
        int totalIndex = listAchievements.Count;
        for (index = 0; index < totalIndex; index++)
        {
            // The row list must hold at least as many entries as the data list, or this index
            // throws.
            AchievementSingle achieveSingle = list_AchevementSingles[index];
            AchievementState tempAchievementState = AchievementState.HangInTheAir;
			// A claimed achievement (get state 1) takes priority over a completed one (complete
			// state 1), and anything else is pending. For example, get 0 and complete 1 gives
			// Complete, while get 1 and complete 1 gives Got.
			tempAchievementState = (AchievementManage.AchievementGetState[index] == 1) ? AchievementState.Got : ((AchievementManage.AchievementCompleteState[index] == 1) ? AchievementState.Complete : AchievementState.HangInTheAir);
            achieveSingle.setAchievementState(tempAchievementState);
            achieveSingle.setDataAchievement(listAchievements[index]);
            achieveSingle.setUIDragScrollView(m_uiScrollView);
            achieveSingle.setCompleteStatus(AchievementManage.GetAchievementStatus(listAchievements[index].achievementID));
            achieveSingle.setAchevementSingleInfo();
        }
		// Lays the grid out again after every row has been refreshed.
		m_uiCrid.Reposition();
	}
	
	public override void  HelpShowFront ()
	{
		// Shows the companion object together with the panel; HelpHideFront hides it again.
		SpecialEffectControl.SetActive(other.gameObject,true,false);
		Platform.ShowFeatureView();
		setAchievementInfo();
		m_scrollViewAppear.StartEffectScrollView();
	}
    public override void HelpHideFront()
    {
		Platform.HideFeatureView();
		SpecialEffectControl.SetActive(other.gameObject,false,false);
    }
    public override void HelpHideBack()
    {
        // Only Back leads anywhere, and it rebuilds the car show screen through UIControl.
        switch (currentButtonType)
        {
            case UIAchievementButtonType.Back:
			m_uiControl.createCarShow();
                break;
            default:
                break;			
        }
    }
}

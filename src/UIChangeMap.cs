/*
 * Map selection screen offering traffic driving, free driving, or going back. A button records its
 * choice and hides the panel. HelpHideFront returns the camera to the car show on Back, then hides
 * other and the feature view. HelpHideBack either sets the scene AI type and loads the current
 * garage's scene, or rebuilds the car show screen. Showing the screen starts the garage appear
 * effect and scrolls to the current garage.
 */
using UnityEngine;
using CarFactory;
using EnumDefine;

public class UIChangeMap : UISpecialEffectUser
{
	[Header("Button")]
	public UIButton btnDriveTraffic;
	public UIButton btnDriveFree;
	public UIButton btnBack;
	
	private enum UIChangeMapButtonType
	{
		DriveTraffic=1,
		DriveFree=2,
		Back=3,
	}
	private UIControl m_uiControl;
	
	private ScrollViewControl m_scrollViewControl;
	private CamUICar m_carUICar;

	/// <summary>
	/// Read by both hide callbacks to choose the next step; it defaults to DriveTraffic.
	/// </summary>
	private UIChangeMapButtonType currentButtonType = UIChangeMapButtonType.DriveTraffic;

	public GarageAppear m_garageAppear;

	public GameObject other;


	void  Awake ()
	{
		m_uiControl = gameObject.GetComponentInParent<UIControl>();
		m_scrollViewControl = gameObject.GetComponentInChildren<ScrollViewControl>();
		
		m_carUICar = GameObject.FindGameObjectWithTag(TagManage.MainCamera).GetComponent<CamUICar>();
		UIEventListener.Get(btnDriveTraffic.gameObject).onClick += OnClickDriveTraffic;
		UIEventListener.Get(btnDriveFree.gameObject).onClick += OnClickDriveFree;
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
	}
	void  OnClickDriveTraffic (GameObject button)
	{
		
			currentButtonType = UIChangeMapButtonType.DriveTraffic;
			SpecialEffectControl.SetActive(gameObject, false,false);
		
		
	}
	void  OnClickDriveFree (GameObject button)
	{
		currentButtonType = UIChangeMapButtonType.DriveFree;
		SpecialEffectControl.SetActive(gameObject, false,false);;

	}
	void  OnClickBack (GameObject button)
	{
		currentButtonType = UIChangeMapButtonType.Back;
		SpecialEffectControl.SetActive(gameObject, false,false);
	}
	
	void OnEnable ()
	{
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




	public override void  HelpShowFront ()
	{
		NGUITools.SetActive(other,true);
		m_garageAppear.StartEffectAppear();
		// Garage IDs start at 1 and scroll items at 0, so garage n selects item n-1.
		m_scrollViewControl.setCurrentItem(GarageManage.CurrentGarage.garageID - 1);
	}
	public override void  HelpShowBack ()
	{
		Platform.ShowFeatureView();
	}
	
	public override void  HelpHideFront ()
	{
		switch (currentButtonType)
		{
		case UIChangeMapButtonType.DriveTraffic:
			break;
		case UIChangeMapButtonType.DriveFree:
			break;
		case UIChangeMapButtonType.Back:
				// Only Back moves the camera at this stage; the two driving choices go on to load
				// a scene in HelpHideBack.
				m_carUICar.EnterCarShowUI ();
			break;
			
			
		}
		NGUITools.SetActive(other,false);
		Platform.HideFeatureView();
	}
	
	public override void  HelpHideBack ()
	{
		switch (currentButtonType)
		{
		
		case UIChangeMapButtonType.DriveTraffic:
				// The mode is stored in GlobalData before the load starts; both driving options
				// load the same garage scene and differ only in this value.
				GlobalData.CurrentSceneAIType = SceneAIType.TrafficMode;
				
				UILoading.LoadScene (GarageManage.CurrentGarage.senceName,UILoading.LoadingType.Enter);
				
			break;
			
		case UIChangeMapButtonType.DriveFree:
		GlobalData.CurrentSceneAIType = SceneAIType.FreeMode;
			UILoading.LoadScene (GarageManage.CurrentGarage.senceName,UILoading.LoadingType.Enter);
			break;
		case UIChangeMapButtonType.Back:

			m_uiControl.createCarShow ();
			// EnterCarShowUI is called here a second time, after HelpHideFront has already called
			// it on Back.
			m_carUICar.EnterCarShowUI ();
			break;
			
		}
		
	}
}

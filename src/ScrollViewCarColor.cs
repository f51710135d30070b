/*
 * Builds one color button for each color row of the player's car whenever the object is enabled,
 * and destroys those buttons when it is disabled. Each button goes into the base class's button
 * array, where the shared click handler turns a click into an index. It also goes into
 * m_carColorSingles, where setItemInfo switches the selection marks and passes the chosen paint
 * color ID to the parent car view.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollViewCarColor : ScrollViewControl {
	public CarColorSingle prefab_CarColorSingle;				//颜色自定义的Prefab
	private CarColorSingle[] m_carColorSingles;

	public UILookCar m_uiLookCar;

	protected override void InitAwake()
	{
		m_uiLookCar = gameObject.GetComponentInParent<UILookCar> ();
	}
	/// <summary>
	/// 初始化按钮
	/// </summary>
	void OnEnable ()
	{
		List<WelveVo.CarColorStruct> allColor=WelveVo.Table_CarColor.QueryRowAll (GameData.GetPlayerCarID());
		btnItems = new UIButton[allColor.Count];
		m_carColorSingles=new CarColorSingle[allColor.Count];
		for (int i = 0; i < allColor.Count; i++) {
			CarColorSingle button=Instantiate(prefab_CarColorSingle) as CarColorSingle;
			// 定义选中的第一个
			if(i==0){
				// Table components are 0–255 and the whole color is divided by 255, which gives
				// Unity's 0–1 range with full alpha; the unlock state is looked up by the 1-based
				// color ID.
				button.SetColor(true
				                ,new Color(allColor[i].changeColorR,allColor[i].changeColorG,allColor[i].changeColorB,255)/255
				                ,WelveVo.Table_UserCarColor.GetCarColorUnlockState(GameData.GetPlayerCarID(),i+1)
				                );
			}else{
				button.SetColor(false
				                ,new Color(allColor[i].changeColorR,allColor[i].changeColorG,allColor[i].changeColorB,255)/255
				                ,WelveVo.Table_UserCarColor.GetCarColorUnlockState(GameData.GetPlayerCarID(),i+1)
				                );
			}
			button.paintColorID=i+1;

			m_carColorSingles[i]=button;
			btnItems[i] = button.thisButton;

			UIEventListener.Get(btnItems[i].gameObject).onClick += OnClickItems;

			m_uiGrid.AddChild(button.transform);
			button.transform.localPosition=Vector3.zero;
			button.transform.localScale=Vector3.one;

		}
		// 初始化的时候这个属性不到0
		lengthItem = btnItems.Length;
		
		// The stored paint ID is 1-based, so ID 3 selects button index 2. lengthItem must already
		// be set here because setCurrentItem clamps the index with it before it calls setItemInfo.
		setCurrentItem (WelveVo.Table_UserCar.QueryRow(GameData.GetPlayerCarID()).carPaintColorID - 1);
	}

	void OnDisable(){
		// Every button created in OnEnable is destroyed here, so the next enable builds a fresh
		// set without leaving duplicates in the grid.
		for (int i = 0,imax=m_carColorSingles.Length; i < imax; i++) {
			Destroy(m_carColorSingles[i].gameObject);
		}
		m_carColorSingles = null;
	}

	/// <summary>
	/// 修改当前操作按钮的属性
	/// </summary>
	public override bool setItemInfo() {
		// Both indices refer to the array just built, so each is range-checked before it is used.
		if(lastItem>=0&&lastItem<lengthItem){
			m_carColorSingles [lastItem].SetSelect (false);
		}
		if(currentItem>=0&&currentItem<lengthItem){
			m_carColorSingles[currentItem].SetSelect(true);
			m_uiLookCar.OnClickColorSingle(m_carColorSingles[currentItem].paintColorID);
		}

		return base.setItemInfo ();
	}
}

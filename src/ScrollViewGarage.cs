/*
 * Gives the selected garage button one frame sprite and the previous button another, then sets the
 * current garage to data number currentItem + 1.
 */
using UnityEngine;

public class ScrollViewGarage : ScrollViewControl {
	/// <summary>
	/// 每次工具背景操作都重置button按钮变化的属性
	/// </summary>
	public override bool setItemInfo() {
		if (null == btnItems) {
			return false;
		}

		btnItems [lastItem].normalSprite =  "Frame_03";
		btnItems [currentItem].normalSprite =  "Frame_02";

		GarageManage.CurrentGarage = GarageData.GetGarageData (currentItem + 1);
		return true;

	}
}

/*
 * Marks which cars are still locked. On Awake it gathers the child buttons and, through SetInfo,
 * shows a lock sprite on each button whose car has not been bought and hides it otherwise.
 */
using UnityEngine;

public class CarLockShow : MonoBehaviour {
    /// <summary>
    /// 车辆按钮
    /// </summary>
    UIButton[] btnItems = null;

    /// <summary>
    /// 设置自身所有的子按钮
    /// </summary>
    void Awake()
    {
        btnItems = gameObject.GetComponentsInChildren<UIButton>();

        SetInfo();
    }


    /// <summary>
    /// 设置包含的数据
    /// </summary>
    public void SetInfo()
    {
        // Button order stands for car ID order: button i is matched with car ID i + 1. Buttons
        // beyond GameData.MAX_CAR_COUNT are left alone.
        for (int i = 0, list_lenth = btnItems.Length; i < list_lenth && i < GameData.MAX_CAR_COUNT; i++)
        {
            UISprite spr = btnItems[i].transform.FindChild("luck").GetComponent<UISprite>();
            if (null != spr)
            {
                WelveVo.UserCarStruct dataUserCar = WelveVo.Table_UserCar.QueryRow(i + 1);

                if ( dataUserCar.purchaseState == 0)  // 未购买状态
                {

                    NGUITools.SetActive(spr.gameObject, true);
                    
                    //设置状态标志
                    spr.spriteName = "Guide_Lock02";
                    // Resizes the lock icon to the native size of "Guide_Lock02".
                    spr.MakePixelPerfect();

                }
                else
                {
                        NGUITools.SetActive(spr.gameObject, false);
                }

            }

        }
    }
}

/*
 * Turns a treasure box drop in the world into a screen-space effect. While alive it listens for
 * TreasureBoxManage's drop event and starts effectTreasure at the box's screen position.
 */
using UnityEngine;

/// <summary>
/// 宝箱获取
/// </summary>
public class UIEffectTreasureBox : MonoBehaviour {
    /// <summary>
    /// 宝箱王座特效
    /// </summary>
    public SpecialEffectTreasure3D effectTreasure;

    /// <summary>
    /// 主相机
    /// </summary>
    private Camera mainCamera;
    
    void Awake()
    {
        // 注册宝箱获得事件
        TreasureBoxManage.RegisterOnGetTreasureBoxListener(OnGetTreasureBox);
    }

    /// <summary>
    /// Unregistering the same handler stops the manager from calling into this destroyed object.
    /// </summary>
    void OnDestroy()
    {
        // 注销宝箱获得事件
        TreasureBoxManage.UnRegisterOnGetTreasureBoxListener(OnGetTreasureBox);
    }

    /// <summary>
    /// 一个宝箱掉落了
    /// </summary>
    /// <param name="treasureBoxGrade">宝箱等级.</param>
    /// <param name="treasurePosition">宝箱的位置.</param>
    /// <param name="group">宝箱数组标志</param>
    public void OnGetTreasureBox(TreasureBoxGrade treasureBoxGrade, Vector3 treasurePosition, int group)
    {
        if (null == mainCamera)
        {
            // The camera is looked up by tag on the first drop and kept for later drops.
            mainCamera = GameObject.FindWithTag(TagManage.MainCamera).GetComponent<Camera>();
        }
        if (null != mainCamera)
        {
            Vector3 screenPosition = mainCamera.WorldToScreenPoint(treasurePosition);
            // Depth is dropped so the effect gets only the screen x and y in pixels.
            screenPosition.z = 0.0f;
            effectTreasure.startUpEffect(screenPosition);
        }
        else
        {
            Debug.LogWarning("mainCamera no find  !!! ");
        }
    }
}

/*
 * Plays a burst of water drops over the UI from a fixed pool. Start clones the drop prefab
 * waterdropCount times into usable_Waterdrops. startUpEffect moves the whole pool into
 * using_Waterdrops, scatters each drop over the screen with a random size, alpha and sprite, and
 * turns Update on after 0.3 seconds. Update then slides each drop down while shrinking and fading
 * it, returns finished drops to the usable list, and switches itself off once none remain.
 * WaterdropStruct holds each drop's transform, sprite, starting scale and sprite type.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 水滴数据
/// </summary>
public class WaterdropStruct
{
    /// <summary>
    /// 构造
    /// </summary>
    public WaterdropStruct()
    {

    }
    /// <summary>
    /// 水滴游戏物体
    /// </summary>
    public Transform waterdrop;
    /// <summary>
    /// 精灵
    /// </summary>
    public UISprite uiSprite;

    /// <summary>
    /// 初始化缩放大小
    /// </summary>
    public float originScale;

    /// <summary>
    /// 水滴图片类型
    /// </summary>
    public int type = 1;
}

public class UIEffectWater : MonoBehaviour {
	/// <summary>
	///	水滴个数 
	/// </summary>
	public int waterdropCount  = 50;

	/// <summary>
	/// 水滴下落速度
	/// </summary>
	public float dropSpeed = 100;

	/// <summary>
	/// 缩放速度
	/// </summary>
	public float scaleSpeed = 10.0f;

	/// <summary>
	/// 透明速度
	/// </summary>
	public float alphaSpeed = 10.0f;

	/// <summary>
	/// 最大缩放
	/// </summary>
	public float maxScale = 1.00f;
    /// <summary>
    /// 最小缩放
    /// </summary>
    public float minScale;

	/// <summary>
	/// 默认缩放
	/// </summary>
	private float[] originScale ;

    /// <summary>
    /// 用过的水滴
    /// </summary>
    private List<WaterdropStruct> using_Waterdrops = new List<WaterdropStruct>();
    
    /// <summary>
    /// 可用的水滴
    /// </summary>
    private List<WaterdropStruct> usable_Waterdrops = new List<WaterdropStruct>();
    
    /// <summary>
    /// 水滴预制件
    /// </summary>
    public GameObject waterdrop;

    /// <summary>
    /// 水滴精灵图集链接名字
    /// </summary>
    private string[] sprName = {"WaterDrop1", "WaterDrop2", "WaterDrop3"};

    /// <summary>
    /// 左下角位置
    /// </summary>
    public Transform tram_BottomLeft;

	// Use this for initialization
	void Start () 
	{
        for (int inc = 0; inc < waterdropCount; inc++)
        {
            GameObject wd = Instantiate(waterdrop) as GameObject;
            WaterdropStruct ws = new WaterdropStruct();
            ws.waterdrop = wd.transform;
            ws.uiSprite = wd.GetComponent<UISprite>();
            // Clones share the prefab's parent, so they sit in the same UI space and coordinates
            // as the prefab.
            wd.transform.SetParent(waterdrop.transform.parent);
			wd.gameObject.SetActive(false);
            // Random.Range with int bounds excludes the top, so type is 0, 1 or 2, one for each
            // entry of sprName.
            ws.type = Random.Range(0, 3);
            ws.uiSprite.spriteName = sprName[ws.type];
            ws.uiSprite.MakePixelPerfect();
            usable_Waterdrops.Add(ws);
        }
        // The prefab itself is hidden; only its clones are ever shown.
        waterdrop.SetActive(false);
	}

	void Update ()
	{
        // Before any burst, and after the last drop is recycled, the empty list switches Update
        // off.
        if (using_Waterdrops.Count <= 0)
        {
            enabled = false;
        }
        for (int inc = 0; inc < using_Waterdrops.Count; inc++)
        {
            // Drops of a type other than 1 whose starting scale is at least 30% of minScale +
            // maxScale fall at full speed. Type 1 drops and smaller drops fall at half speed. With
            // minScale 0 and maxScale 1 the cut-off is 0.3.
            if (using_Waterdrops[inc].type != 1 && using_Waterdrops[inc].originScale >= (maxScale + minScale) * 0.3f)
            {
                using_Waterdrops[inc].waterdrop.localPosition -= using_Waterdrops[inc].originScale * dropSpeed * Vector3.up * Time.deltaTime;
            }
            else
            {
                using_Waterdrops[inc].waterdrop.localPosition -= 0.5f * using_Waterdrops[inc].originScale * dropSpeed * Vector3.up * Time.deltaTime;
            }
            
			using_Waterdrops[inc].waterdrop.localScale = Vector3.Lerp(using_Waterdrops[inc].waterdrop.localScale, 0.3f * Vector3.one, scaleSpeed * Time.deltaTime);
			// Alpha eases towards 0 each frame. At alphaSpeed 10 and 60 frames per second it keeps
			// about 83% per frame, so a drop starting at 1 falls below 0.3 after about 7 frames.
			using_Waterdrops[inc].uiSprite.alpha = Mathf.Lerp(using_Waterdrops[inc].uiSprite.alpha, 0, alphaSpeed * Time.deltaTime);

			if (using_Waterdrops[inc].waterdrop.localPosition.y <= -10.0f  || using_Waterdrops[inc].waterdrop.localScale.magnitude < 0.1f ||  using_Waterdrops[inc].uiSprite.alpha < 0.3f )
			{
                using_Waterdrops[inc].waterdrop.gameObject.SetActive(false);
                usable_Waterdrops.Add(using_Waterdrops[inc]);
                using_Waterdrops.RemoveAt(inc);
                // Stepping the index back after RemoveAt makes the next pass check the drop that
                // moved into this slot.
                inc--;
			}
		}
	}

	public void startUpEffect()
	{
		// Every drop in use is reset, including any still falling from an earlier burst.
		using_Waterdrops.AddRange(usable_Waterdrops);
        usable_Waterdrops.Clear();
        // This is the top-right screen corner in the bottom-left anchor's local space, so the
        // random x and y below span the screen. UICamera.currentCamera must be set when this runs.
        Vector3 FullScreen = tram_BottomLeft.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)));
        int count = using_Waterdrops.Count;
        for (int inc = 0; inc < count; inc++)
        {
            using_Waterdrops[inc].waterdrop.localPosition = new Vector3(FullScreen.x * Random.value, FullScreen.y * Random.value, 0);
            using_Waterdrops[inc].originScale = minScale + (maxScale - minScale) * Random.value;
            if (using_Waterdrops[inc].type == 1)
			{
                // Type 1 drops are made 20% smaller and turned to a random angle.
                using_Waterdrops[inc].originScale *= 0.8f;
                using_Waterdrops[inc].waterdrop.rotation = Quaternion.Euler(new Vector3(0.0f,0.0f,360 * Random.value));
			}
            using_Waterdrops[inc].waterdrop.localScale = Vector3.one * using_Waterdrops[inc].originScale;
			using_Waterdrops[inc].uiSprite.alpha = 0.8f + 0.2f * Random.value;
            using_Waterdrops[inc].waterdrop.gameObject.SetActive(true);
        }
        // Update is turned on only after a 0.3 second delay, so the scattered drops hold still
        // before falling.
        Invoke("OpenEnable", 0.3f);
	}

    void OpenEnable()
    {
        enabled = true;
    }
}

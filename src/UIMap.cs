/*
 * Full-screen map that, each time it is shown, places a player marker from the active car's
 * position and heading. It closes itself and resumes the game from its close button or from Esc,
 * which is registered only while the map is enabled.
 */
using UnityEngine;

public class UIMap : UISpecialEffectUser
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton btnScreen;
    /// <summary>
    /// 大小
    /// </summary>
	public float MapSize = 400f;
    /// <summary>
    /// 地图长度
    /// </summary>
	public float mapLength = 1600f;
    /// <summary>
    /// 地图偏移量
    /// </summary>
	public Vector2 offsetPosition = Vector2.zero;
    /// <summary>
    /// 玩家点的位置
    /// </summary>
	public Transform playerPoint;
	private UIControl m_uiControl;
	void Awake(){
		// OnEnable and OnDisable use the UIControl found here, so one must exist on a parent.
		m_uiControl = gameObject.GetComponentInParent<UIControl> ();
		UIEventListener.Get (btnScreen.gameObject).onClick += OnClickScreen;
	}
	void OnEnable(){
		m_uiControl.RegisterOnEscListener (OnClickEsc);
	}

	void OnDisable(){
		m_uiControl.UnRegisterOnEscListener (OnClickEsc);
	}
	void OnClickEsc(){
		OnClickScreen (null);
	}
	private void OnClickScreen(GameObject button){
        Singleton<GameControl>.Instance.setResume();
        SpecialEffectControl.SetActive(gameObject,false);
	}
	private void SetPosition(){
		Vector3 pos = Vector3.zero;
		Vector3 roa =Vector3.up;
		if(Singleton<GameControl>.Instance.currentCarControl&&Singleton<GameControl>.Instance.currentCarControl.gameObject.activeSelf)
		{
			pos=Singleton<GameControl>.Instance.currentCarControl.transform.position;
			roa =Singleton<GameControl>.Instance.currentCarControl.transform.eulerAngles;
		}
		// The small-game car, when active, overrides the main car's position and heading.
		if (Singleton<GameControl>.Instance.smallGameCar&&Singleton<GameControl>.Instance.smallGameCar.gameObject.activeSelf) {
			pos=Singleton<GameControl>.Instance.smallGameCar.transform.position;
			roa =Singleton<GameControl>.Instance.smallGameCar.transform.eulerAngles;
		}
		pos.y = 0f;
		pos.x -= offsetPosition.x;
		pos.z -= offsetPosition.y;
		// World X/Z map to marker X/Y at the scale MapSize/mapLength. With 400/1600 = 0.25, a car
		// at (900, 500) with offset (100, 100) lands at (200, 100).
		pos *= (MapSize / mapLength);
		playerPoint.localPosition=new Vector3(pos.x,pos.z,0);
		// World yaw becomes a Z rotation with its sign flipped, so the marker turns on screen the
		// same way the car turns.
		playerPoint.localEulerAngles=new Vector3(0,0,-roa.y);
	}

    public override void HelpShowFront()
    {
        // The marker is placed only when the map opens and is not updated while it stays open.
        SetPosition();
    }
    public override void HelpHideFront()
    {
        
    }
}

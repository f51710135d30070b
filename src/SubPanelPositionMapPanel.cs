/*
 * At Start, moves the panel to the scene root, makes its scale uniform using its y component,
 * moves it back under its original parent and asks the UIPanel to refresh its clipping.
 */
using UnityEngine;

public class SubPanelPositionMapPanel : MonoBehaviour 
{
	private Transform parent;      
	private float ScaleSize;       
	private UIPanel PanelScript;
		       
	// Use this for initialization
	void Start () 
	{
		SetPanel();
	}
	//=================================
	//Private Method
	private void SetPanel()
	{
		 parent = transform.parent;
		    
        //將這個panel的parent assign成NULL (root)
        transform.parent = null;
        
        //抓取 Panel的script
        PanelScript = transform.GetComponent<UIPanel>();

        //抓取這個物件的大小scale
        ScaleSize = transform.localScale.y;
        // At the root, the local scale is the world scale. Because reassigning transform.parent
        // keeps world scale, the panel ends up with a uniform world scale of ScaleSize. The
        // Vector4 converts to a Vector3, dropping w.
        transform.localScale = new Vector4(ScaleSize, ScaleSize, ScaleSize, ScaleSize);
        
        transform.parent = parent;

        //呼叫InValidate這個method以更新 panel clipping range position and rotation
        PanelScript.Invalidate(true);
	}
	//=================================

}

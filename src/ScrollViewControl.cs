using UnityEngine;

/// <summary>
/// 横向Scroll View类库
/// </summary>
public class ScrollViewControl : MonoBehaviour {

	protected UIGrid m_uiGrid;
	protected UIButton[] btnItems;
	protected int lengthItem;				//btnItes的长度
	
	protected int currentItem;			//当前按钮序号
	protected int lastItem;				//上次按钮序号

	public Transform tran_StartPosition;				//每个界面显示子物体的缺省位置

	/// <summary>
	/// 重置按钮，防止该物体关闭的时候
	/// </summary>
	void Awake () {
		m_uiGrid=gameObject.GetComponentInChildren<UIGrid> ();
		btnItems = gameObject.GetComponentsInChildren<UIButton> ();
		if (btnItems != null) {
			lengthItem = btnItems.Length;
			for (int i=0; i< lengthItem; i++) {
				UIEventListener.Get (btnItems [i].gameObject).onClick += OnClickItems;
			}
		}

		InitAwake ();
	}

	protected virtual void InitAwake(){}
	/// <summary>
	/// 按钮点击
	/// </summary>
	/// <param name="button">Button.</param>
	protected void OnClickItems(GameObject button) {
		for (int i = 0; i< lengthItem; i++) {
			if (System.Object.ReferenceEquals (button.gameObject,  btnItems [i].gameObject)) {
				
				setCurrentItem (i);
				break;
			}
		}
	}

	/// <summary>
	/// 每次工具背景操作都重置button按钮变化的属性
	/// </summary>
	public virtual bool setItemInfo() {
		return true;
	}

	/// <summary>
	/// 点击 SpriteTool 图片 Scroll View 图片 change。
	/// </summary>
	/// <param name="_currentItem">Current item.</param>
	public void setCurrentItem(int _currentItem)
	{
		int temp = lastItem;
		lastItem = currentItem;
		currentItem = Mathf.Clamp (_currentItem, 0, (lengthItem - 1));
		
		if (!setItemInfo ()) {
			currentItem = lastItem;
			lastItem=temp;
		}
	}

	public void MovePos(Transform tranPosition)
	{
		if (null == tran_StartPosition) {
			return ;
		}

		UIScrollView scrollView = gameObject.GetComponent<UIScrollView>();
		// Calculate the position of the clicked object in the coordinate system of the scroll view's parent.
		Vector3[] corners = scrollView.panel.worldCorners;
		Vector3 center = (corners[2] + corners[0])*0.5f;
		
		// Calculate the necessary move delta
		Transform scrollT = scrollView.panel.cachedTransform;
		Vector3 offset = scrollT.InverseTransformPoint(tranPosition.position) - scrollT.InverseTransformPoint(center);

		if (!scrollView.canMoveHorizontally) offset.x = 0f;
		if (!scrollView.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		
		// Spring the panel to this calculated position
		Vector3 targetPos = scrollT.localPosition - offset;
		
		float min = tran_StartPosition.localPosition.x;
		float max = min-( scrollView.bounds.max.x - scrollView.bounds.min.x - scrollView.panel.finalClipRegion.z);

		targetPos.x = Mathf.Clamp(targetPos.x, max, min);
		targetPos.x = Mathf.Round(targetPos.x);
		targetPos.y = Mathf.Round(targetPos.y);
		SpringPanel.Begin(scrollView.panel.cachedGameObject, targetPos, 6f);
	}

}

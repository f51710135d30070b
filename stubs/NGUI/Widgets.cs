// Stand-in for the NGUI kit's widgets: they hold state (text, sprite name, size, fill, colour,
// alpha, depth) and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    private GameObject mGo;
    private Transform mTrans;
    public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }
    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [HideInInspector] [SerializeField] protected Color mColor = Color.white;
    [HideInInspector] [SerializeField] protected int mWidth = 100;
    [HideInInspector] [SerializeField] protected int mHeight = 100;
    [HideInInspector] [SerializeField] protected int mDepth;
    [HideInInspector] [SerializeField] protected Pivot mPivot = Pivot.Center;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public virtual int width { get { return mWidth; } set { mWidth = value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value; } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
    public UIPanel panel { get { return GetComponentInParent<UIPanel>(); } }

    /// <summary>Corners in world space, for a widget centred on its transform.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            // Corners here always sit around the transform and ignore the pivot, unlike NGUI,
            // which offsets them by the widget's pivot.
            float w = mWidth * 0.5f, h = mHeight * 0.5f;
            Transform t = cachedTransform;
            return new[] { t.TransformPoint(-w, -h, 0f), t.TransformPoint(-w, h, 0f), t.TransformPoint(w, h, 0f), t.TransformPoint(w, -h, 0f) };
        }
    }

    /// <summary>
    /// Both do nothing in this stub; in NGUI, MakePixelPerfect snaps the widget to whole pixels and
    /// MarkAsChanged queues it for a rebuild.
    /// </summary>
    public virtual void MakePixelPerfect() { }
    public virtual void MarkAsChanged() { }
    public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }
}

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    [HideInInspector] [SerializeField] protected Type mType = Type.Simple;
    [HideInInspector] [SerializeField] protected float mFillAmount = 1f;
    [HideInInspector] [SerializeField] protected bool mInvert;

    public virtual Type type { get { return mType; } set { mType = value; } }
    public FillDirection fillDirection { get; set; }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
    public bool invert { get { return mInvert; } set { mInvert = value; } }
}

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial { get; set; }
}

public class UISprite : UIBasicSprite
{
    [HideInInspector] [SerializeField] private string mSpriteName = string.Empty;
    public UIAtlas atlas { get; set; }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? string.Empty; } }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
    public Material material { get; set; }
    public Shader shader { get; set; }
    public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    [HideInInspector] [SerializeField] private string mText = string.Empty;
    public string text { get { return mText; } set { mText = value ?? string.Empty; } }
    public int fontSize { get; set; } = 16;
    public Effect effectStyle { get; set; }
    public Color effectColor { get; set; } = Color.black;
    public Overflow overflowMethod { get; set; }
    public bool supportEncoding { get; set; } = true;
    public int maxLineCount { get; set; }
}

public class UIPanel : UIRect
{
    private static readonly List<UIPanel> panels = new List<UIPanel>();

    public int depth { get; set; }
    public int sortingOrder { get; set; }
    public Vector2 clipOffset { get; set; }
    public Vector4 baseClipRegion { get; set; } = new Vector4(0f, 0f, 300f, 200f);
    public Vector4 finalClipRegion
    {
        get
        {
            Vector4 r = baseClipRegion;
            return new Vector4(r.x + clipOffset.x, r.y + clipOffset.y, r.z, r.w);
        }
    }
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = r.x + r.z * 0.5f, y1 = r.y + r.w * 0.5f;
            Transform t = cachedTransform;
            return new[] { t.TransformPoint(x0, y0, 0f), t.TransformPoint(x0, y1, 0f), t.TransformPoint(x1, y1, 0f), t.TransformPoint(x1, y0, 0f) };
        }
    }

    void Awake() { panels.Add(this); }
    void OnDestroy() { panels.Remove(this); }

    public void Invalidate(bool includeChildren) { }
    public void Refresh() { }
    /// <summary>Size of the clipped view.</summary>
    public Vector2 GetViewSize() { return new Vector2(baseClipRegion.z, baseClipRegion.w); }

    /// <summary>The panel that holds a transform: the nearest one up its parents.</summary>
    public static UIPanel Find(Transform trans) { return Find(trans, false); }
    public static UIPanel Find(Transform trans, bool createIfMissing)
    {
        UIPanel panel = trans == null ? null : trans.GetComponentInParent<UIPanel>();
        if (panel == null && createIfMissing && trans != null) panel = trans.root.gameObject.AddComponent<UIPanel>();
        return panel;
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
    /// <summary>
    /// Always manualHeight in this stub; NGUI's UIRoot works it out from its scaling style and the
    /// screen height.
    /// </summary>
    public int activeHeight { get { return manualHeight; } }
}

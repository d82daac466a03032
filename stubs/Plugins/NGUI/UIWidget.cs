// Replaces NGUI's UIWidget: colour, alpha, depth, size and pivot of a UI element, its corners in space and
// its visibility (active, not faded out, inside its panel's clip region).
using UnityEngine;

/// <summary>
/// Keeps the widget's settings in serialized fields whose setters call MarkAsChanged only on a real
/// change, and works out corners, collider bounds and raycast depth from size and pivot on each
/// read.
/// </summary>
public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public delegate bool HitCheck(Vector3 worldPos);

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;
    public bool autoResizeBoxCollider;

    [System.NonSerialized] public HitCheck hitCheck;

    public Color color { get { return mColor; } set { if (mColor != value) { mColor = value; MarkAsChanged(); } } }
    public override float alpha { get { return mColor.a; } set { if (mColor.a != value) { mColor.a = value; MarkAsChanged(); } } }
    public int depth { get { return mDepth; } set { if (mDepth != value) { mDepth = value; MarkAsChanged(); } } }
    public Pivot pivot { get { return mPivot; } set { if (mPivot != value) { mPivot = value; MarkAsChanged(); } } }
    public int width { get { return mWidth; } set { SetSize(value, mHeight); } }
    public int height { get { return mHeight; } set { SetSize(mWidth, value); } }
    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    /// <summary>
    /// The panel is found by searching the parents on every read, where NGUI keeps it cached on the
    /// widget.
    /// </summary>
    public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(transform); } }
    public int raycastDepth { get { UIPanel p = panel; return (p != null ? p.depth * 1000 : 0) + mDepth; } }

    public bool isVisible
    {
        get
        {
            if (!enabled || !gameObject.activeInHierarchy || finalAlpha < 0.001f) return false;
            UIPanel p = panel;
            return p == null || p.IsVisible(this);
        }
    }

    // Corners in the widget's own space: bottom-left, top-left, top-right, bottom-right.
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }
    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    void SetSize(int w, int h)
    {
        w = Mathf.Max(2, w); h = Mathf.Max(2, h);
        if (w == mWidth && h == mHeight) return;
        mWidth = w; mHeight = h;
        if (autoResizeBoxCollider) ResizeCollider();
        MarkAsChanged();
    }

    // Nothing is drawn, so a change needs no rebuild.
    public virtual void MarkAsChanged() { }
    public void Invalidate(bool includeChildren)
    {
        MarkAsChanged();
        if (includeChildren) foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) if (w != this) w.MarkAsChanged();
    }

    // Snaps the position to whole units (a texture also takes its image's size; no atlas holds sprite sizes here).
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
        MarkAsChanged();
    }

    public void ResizeCollider()
    {
        BoxCollider box = NGUITools.Find<BoxCollider>(gameObject);
        if (box == null) return;
        Vector3[] c = localCorners;
        box.center = new Vector3((c[0].x + c[2].x) * 0.5f, (c[0].y + c[2].y) * 0.5f, box.center.z);
        box.size = new Vector3(mWidth, mHeight, box.size.z);
    }
}

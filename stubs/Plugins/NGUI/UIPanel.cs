// Replaces NGUI's UIPanel (and UIDrawCall's clipping enum): a group of widgets with its own alpha and depth
// and, when clipping, a clip region (centre and size in the panel's space, moved by clipOffset) outside which
// widgets are not visible.
using UnityEngine;

public static class UIDrawCall
{
    public enum Clipping { None = 0, SoftClip = 3, ConstrainButDontClip = 4 }
}

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    [System.NonSerialized] public OnClippingMoved onClipMove;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }
    public bool hasClipping { get { return mClipping == UIDrawCall.Clipping.SoftClip; } }
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { if (mClipOffset != value) { mClipOffset = value; if (onClipMove != null) onClipMove(this); } }
    }

    // The visible area in the panel's space (x, y centre; z, w size); without clipping, the whole screen.
    public Vector4 finalClipRegion
    {
        get
        {
            if (mClipping != UIDrawCall.Clipping.None) return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
            UIRoot r = root;
            float adj = r != null ? r.pixelSizeAdjustment : 1f;
            return new Vector4(0f, 0f, Screen.width * adj, Screen.height * adj);
        }
    }

    public UIPanel parentPanel { get { return transform.parent == null ? null : NGUITools.FindInParents<UIPanel>(transform.parent); } }

    public bool IsVisible(Vector3 worldPos)
    {
        if (!hasClipping) return true;
        Vector3 p = transform.InverseTransformPoint(worldPos);
        Vector4 r = finalClipRegion;
        return Mathf.Abs(p.x - r.x) <= r.z * 0.5f && Mathf.Abs(p.y - r.y) <= r.w * 0.5f;
    }

    public bool IsVisible(UIWidget w)
    {
        if (!hasClipping) return true;
        Vector4 r = finalClipRegion;
        float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
        foreach (Vector3 c in w.worldCorners)
        {
            Vector3 p = transform.InverseTransformPoint(c);
            minX = Mathf.Min(minX, p.x); maxX = Mathf.Max(maxX, p.x); minY = Mathf.Min(minY, p.y); maxY = Mathf.Max(maxY, p.y);
        }
        return maxX >= r.x - r.z * 0.5f && minX <= r.x + r.z * 0.5f && maxY >= r.y - r.w * 0.5f && minY <= r.y + r.w * 0.5f;
    }

    // Nothing is drawn, so there is no draw call to rebuild.
    public void Refresh() { }
}

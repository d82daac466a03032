// Replaces NGUI's UIScrollView: moves its panel (and the content under it) against the panel's clip region,
// which stays in place. Nothing is dragged by a finger here: SetDragAmount and ResetPosition do the moving.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;

    [System.NonSerialized] public OnDragNotification onDragFinished;
    public UICenterOnChild centerOnChild { get; set; }

    public UIPanel panel { get { return NGUITools.Find<UIPanel>(gameObject); } }
    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    // The content's box in the panel's space.
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    // Moves the content by this much in the panel's space; the clip region keeps its place on screen.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
    }

    // 0 shows the content's left (x) or top (y) edge at the clip region's edge; 1 its right or bottom edge.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null) return;
        Bounds b = bounds;
        Vector4 clip = p.finalClipRegion;
        float hw = clip.z * 0.5f, hh = clip.w * 0.5f;
        float cx = Mathf.Lerp(b.min.x + hw, b.max.x - hw, x);
        float cy = Mathf.Lerp(b.max.y - hh, b.min.y + hh, y);
        Vector3 move = new Vector3(canMoveHorizontally ? clip.x - cx : 0f, canMoveVertically ? clip.y - cy : 0f, 0f);
        if (move != Vector3.zero) MoveRelative(move);
    }

    // Back to the start: the content's top-left corner at the clip region's top-left corner.
    public void ResetPosition()
    {
        if (!NGUITools.GetActive(this)) return;
        SetDragAmount(0f, 0f, false);
    }
}

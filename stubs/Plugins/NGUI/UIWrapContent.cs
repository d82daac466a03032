// Replaces NGUI's UIWrapContent: a few children spaced itemSize apart along the scroll view's axis stand for
// a longer list. When the view moves, a child that falls more than half the row's length behind the middle
// of the clip region jumps to the other end and onInitializeItem is told its new real index (x / itemSize
// horizontally, -y / itemSize vertically), kept within minIndex..maxIndex unless those are equal.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public bool cullContent = true;
    public int minIndex;
    public int maxIndex;

    [System.NonSerialized] public OnInitializeItem onInitializeItem;

    protected UIPanel mPanel;
    protected UIScrollView mScroll;
    protected bool mHorizontal;
    protected List<Transform> mChildren = new List<Transform>();

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
        if (mScroll != null)
        {
            mScroll.restrictWithinPanel = false;
            if (mScroll.dragEffect == UIScrollView.DragEffect.MomentumAndSpring) mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
        }
        if (mPanel != null) mPanel.onClipMove = OnMove;
    }

    protected virtual void OnMove(UIPanel panel) { WrapContent(); }

    bool CacheScrollView()
    {
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = mPanel != null ? NGUITools.Find<UIScrollView>(mPanel.gameObject) : null;
        if (mScroll == null) return false;
        mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
        return true;
    }

    // Orders the children along the axis and spaces them itemSize apart from the origin.
    public void SortBasedOnScrollMovement()
    {
        if (!CacheScrollView()) return;
        mChildren.Clear();
        foreach (Transform t in transform) mChildren.Add(t);
        if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            UpdateItem(t, i);
        }
    }

    public void WrapContent()
    {
        if (mPanel == null || mChildren.Count == 0) return;
        float extents = itemSize * mChildren.Count * 0.5f;
        Vector4 clip = mPanel.finalClipRegion;
        Vector3 center = transform.InverseTransformPoint(mPanel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f)));
        float half = (mHorizontal ? clip.z : clip.w) * 0.5f;
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            Vector3 pos = t.localPosition;
            float d = mHorizontal ? pos.x - center.x : pos.y - center.y;
            float jump = d < -extents ? extents * 2f : d > extents ? -extents * 2f : 0f;
            if (jump != 0f)
            {
                Vector3 moved = pos;
                if (mHorizontal) moved.x += jump; else moved.y += jump;
                int real = RealIndex(moved);
                if (minIndex == maxIndex || (minIndex <= real && real <= maxIndex))
                {
                    t.localPosition = moved;
                    d += jump;
                    UpdateItem(t, i);
                }
            }
            if (cullContent && mPanel.hasClipping) NGUITools.SetActive(t.gameObject, Mathf.Abs(d) < half + itemSize);
        }
    }

    int RealIndex(Vector3 p) { return mHorizontal ? Mathf.RoundToInt(p.x / itemSize) : Mathf.RoundToInt(-p.y / itemSize); }

    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null) onInitializeItem(item.gameObject, index, RealIndex(item.localPosition));
    }
}

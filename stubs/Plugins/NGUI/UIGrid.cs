// Replaces NGUI's UIGrid: places its active children in cells of cellWidth x cellHeight, in rows
// (Horizontal) or columns (Vertical) of up to maxPerLine, starting at the pivot's corner; then calls
// onReposition. Reposition runs at Start and on the next update after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }
    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    [System.NonSerialized] public OnReposition onReposition;
    [System.NonSerialized] bool mReposition;

    public bool repositionNow { get { return mReposition; } set { if (value) { mReposition = true; enabled = true; } } }

    void Start() { Reposition(); }
    void Update() { if (mReposition) Reposition(); }

    // The children that take a cell, in layout order.
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    // Takes the child out of the layout (it stays parented) and closes the gap.
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        Place(list);
        return true;
    }

    public void Reposition()
    {
        mReposition = false;
        Place(GetChildList());
        if (onReposition != null) onReposition();
    }

    void Place(List<Transform> list)
    {
        int x = 0, y = 0, maxX = 0, maxY = 0;
        Vector2[] cells = new Vector2[list.Count];
        for (int i = 0; i < list.Count; ++i)
        {
            cells[i] = arrangement == Arrangement.Horizontal ? new Vector2(x * cellWidth, -y * cellHeight) : new Vector2(y * cellWidth, -x * cellHeight);
            maxX = Mathf.Max(maxX, arrangement == Arrangement.Horizontal ? x : y);
            maxY = Mathf.Max(maxY, arrangement == Arrangement.Horizontal ? y : x);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
        // The pivot picks which point of the block of cells sits at the grid's origin (top-left by default).
        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        float fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
        float fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            t.localPosition = new Vector3(cells[i].x - fx, cells[i].y - fy, t.localPosition.z);
        }
    }
}

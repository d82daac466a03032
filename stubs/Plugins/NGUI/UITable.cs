// Replaces NGUI's UITable: lays its active children out in rows of `columns` cells (0: one row), each column
// as wide and each row as tall as its largest child (measured by its widgets), with padding around each cell.
// Reposition runs at Start and on the next update after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction { Down, Up }
    public delegate void OnReposition();

    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool sorted;

    [System.NonSerialized] public OnReposition onReposition;
    [System.NonSerialized] bool mReposition;

    public bool repositionNow { get { return mReposition; } set { if (value) { mReposition = true; enabled = true; } } }

    void Start() { Reposition(); }
    void LateUpdate() { if (mReposition) Reposition(); }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    public void Reposition()
    {
        mReposition = false;
        List<Transform> list = GetChildList();
        int n = list.Count, cols = columns > 0 ? Mathf.Min(columns, Mathf.Max(n, 1)) : Mathf.Max(n, 1);
        int rows = (n + cols - 1) / cols;
        Bounds[] bounds = new Bounds[n];
        float[] colW = new float[cols], rowH = new float[Mathf.Max(rows, 1)];
        for (int i = 0; i < n; ++i)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            Vector3 s = list[i].localScale;
            b.SetMinMax(Vector3.Scale(b.min, s), Vector3.Scale(b.max, s));
            bounds[i] = b;
            colW[i % cols] = Mathf.Max(colW[i % cols], b.size.x);
            rowH[i / cols] = Mathf.Max(rowH[i / cols], b.size.y);
        }
        for (int i = 0; i < n; ++i)
        {
            int c = i % cols, r = i / cols;
            float x = padding.x, y = padding.y;
            for (int k = 0; k < c; ++k) x += colW[k] + padding.x * 2f;
            for (int k = 0; k < r; ++k) y += rowH[k] + padding.y * 2f;
            Bounds b = bounds[i];
            Transform t = list[i];
            float py = direction == Direction.Down ? -y - b.max.y : y - b.min.y;
            t.localPosition = new Vector3(x - b.min.x, py, t.localPosition.z);
        }
        if (onReposition != null) onReposition();
    }
}

// Replaces NGUI's UIRect: the common base of widgets and panels. Alpha cascades: a rect's final alpha is its
// own alpha times that of the nearest UIRect above it.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public Transform cachedTransform { get { return transform; } }

    public abstract float alpha { get; set; }

    public virtual float finalAlpha
    {
        get
        {
            UIRect p = parent;
            return p != null ? p.finalAlpha * alpha : alpha;
        }
    }

    public UIRect parent { get { return transform.parent == null ? null : NGUITools.FindInParents<UIRect>(transform.parent); } }
    public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(transform); } }
}

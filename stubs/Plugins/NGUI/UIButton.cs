// Replaces NGUI's UIButton: on OnClick (sent by UICamera) it runs its onClick delegates, with UIButton.current
// set to itself, if it is enabled. isEnabled switches its collider (or the script, when it has no collider)
// and greys its widget out with disabledColor.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Color disabledColor = Color.grey;

    [System.NonSerialized] Color mNormalColor;
    [System.NonSerialized] bool mGreyed;

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = NGUITools.Find<Collider>(gameObject);
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = NGUITools.Find<Collider>(gameObject);
            if (col != null) col.enabled = value; else enabled = value;
            UIWidget w = NGUITools.Find<UIWidget>(gameObject);
            if (w == null) return;
            if (!value && !mGreyed) { mNormalColor = w.color; w.color = disabledColor; mGreyed = true; }
            else if (value && mGreyed) { w.color = mNormalColor; mGreyed = false; }
        }
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

// Replaces NGUI's UIDragScrollView: marks an object whose drags move a scroll view (the nearest one above it
// unless one is given). There are no finger drags here, so it only keeps the link.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView { get; set; }

    void OnEnable()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }
}

// Replaces NGUI's UICenterOnChild: moves the scroll view above it so that the child nearest the middle of the
// clip region (or the one given to CenterOn) sits exactly in the middle. The move is immediate (no spring).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    [System.NonSerialized] public OnCenterCallback onCenter;
    public GameObject centeredObject { get; private set; }

    void OnEnable() { Recenter(); }

    public void Recenter()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        UIPanel p = sv != null ? sv.panel : null;
        if (p == null) return;
        Vector4 clip = p.finalClipRegion;
        Vector3 center = p.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
        Transform best = null;
        float bestDist = float.MaxValue;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - center).sqrMagnitude;
            if (d < bestDist) { bestDist = d; best = t; }
        }
        if (best != null) CenterOn(sv, p, best);
    }

    public void CenterOn(Transform target)
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        UIPanel p = sv != null ? sv.panel : null;
        if (p != null && target != null) CenterOn(sv, p, target);
    }

    void CenterOn(UIScrollView sv, UIPanel p, Transform target)
    {
        Vector4 clip = p.finalClipRegion;
        Vector3 offset = new Vector3(clip.x, clip.y, 0f) - p.transform.InverseTransformPoint(target.position);
        if (!sv.canMoveHorizontally) offset.x = 0f;
        if (!sv.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        sv.MoveRelative(offset);
        centeredObject = target.gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
}

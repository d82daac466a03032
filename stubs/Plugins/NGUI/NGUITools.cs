// Replaces NGUI's NGUITools: adding children from prefabs, activation, destruction, searching up the
// hierarchy and the raycast depth of a widget.
using UnityEngine;

public static class NGUITools
{
    // An instance of the prefab under the parent: the parent's layer, zero local position, no rotation, unit scale.
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (go == null || parent == null) return;
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    // Unparents the object first, so that its parent no longer counts it (as a grid does) before it is gone.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go) go.transform.parent = null;
        Object.Destroy(obj);
    }

    // The first T on the object or one of its parents. Unlike GetComponent, it never makes a component appear
    // on a blank placeholder object.
    public static T FindInParents<T>(GameObject go) where T : class { return go == null ? null : FindInParents<T>(go.transform); }
    public static T FindInParents<T>(Transform t) where T : class
    {
        for (; t != null; t = t.parent)
        {
            T c = Find<T>(t.gameObject);
            if (c != null) return c;
        }
        return null;
    }
    internal static T Find<T>(GameObject go) where T : class
    {
        T[] all = go.GetComponents<T>();
        return all.Length > 0 ? all[0] : null;
    }

    // The depth at which a touch meets the object: its widget's, else the lowest of its children's widgets.
    public static int CalculateRaycastDepth(GameObject go)
    {
        UIWidget w = Find<UIWidget>(go);
        if (w != null) return w.raycastDepth;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return 0;
        int depth = int.MaxValue;
        foreach (UIWidget c in widgets) if (c.enabled) depth = Mathf.Min(depth, c.raycastDepth);
        return depth;
    }
}

// Replaces NGUI's UICamera: the event camera list and the state of the touch being delivered. Click is the
// host's entry point (NGUI has no such method): the host's `click` command calls it to deliver a tap.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public GameObject pressed;
        public GameObject current;
        public float clickTime;
    }

    public static BetterList<UICamera> list = new BetterList<UICamera>();
    public static UICamera current;
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;

    public LayerMask eventReceiverMask = -1;
    public float rangeDistance = -1f;

    public Camera cachedCamera { get { return NGUITools.Find<Camera>(gameObject); } }

    void Awake() { if (!list.Contains(this)) list.Add(this); }
    void OnDestroy() { list.Remove(this); }

    // Delivers a tap on the object as NGUI does after its raycast hits it: OnPress(true), OnPress(false) and
    // OnClick, sent to its scripts. An object that is inactive, or whose collider is disabled (a disabled
    // button), takes no touch, as NGUI's raycast would not reach it.
    public static void Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return;
        Collider col = NGUITools.Find<Collider>(go);
        if (col != null && !col.enabled) return;
        current = list.size > 0 ? list[0] : null;
        currentCamera = current != null ? current.cachedCamera : null;
        currentTouch = new MouseOrTouch { pressed = go, current = go, clickTime = RealTime.time };
        try
        {
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            if (go != null) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (go != null) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }
        finally
        {
            currentTouch = null;
            current = null;
        }
    }
}

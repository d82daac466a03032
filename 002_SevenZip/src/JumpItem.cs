/*
 * Reparents an item under this widget's container and moves the widget 100 units up while a color
 * tween runs from opaque to transparent white. The whole effect is destroyed after two seconds.
 */
using UnityEngine;

public class JumpItem : MonoBehaviour {

    public GameObject container;

    private Transform myTransform;

    [SerializeField]
    private TweenPosition tweenPos;
    [SerializeField]
    private TweenColor tweenColor;

    void Awake() {
        myTransform = transform;
    }

    public void showItem(GameObject pItem) {
        // The item is reset to the container's origin at unit scale, so its old parent's placement
        // and scale are not carried over.
        pItem.transform.parent = container.transform;
        pItem.transform.localPosition = Vector3.zero;
        pItem.transform.localScale = Vector3.one;
        tweenPos.from = myTransform.localPosition;
        tweenPos.to = myTransform.localPosition + Vector3.up * 100;
        tweenPos.enabled = true;
        tweenColor.from = new Color(1f, 1f, 1f, 1f);
        tweenColor.to = new Color(1f, 1f, 1f, 0f);
        tweenColor.enabled = true;
        Destroy(gameObject, 2.0f);
    }

    public static void showItem2D(GameObject pContainer,GameObject pItem) {

        // The loaded prefab must carry a JumpItem component, or GetComponent yields null and
        // showItem fails.
        JumpItem item = NGUITools.AddChild(pContainer, (GameObject)Resources.Load("UIs/Others/JumpItem")).GetComponent<JumpItem>();
        item.showItem(pItem);
    }

}

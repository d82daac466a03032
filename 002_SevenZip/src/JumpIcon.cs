/*
 * Shows an item icon that jumps 120 units up from a world position projected onto the UI. On
 * disappear() it slides toward a point near the top of the screen while scaling and fading out.
 * finish() raises finishEvent and destroys the object.
 */
using UnityEngine;

public class JumpIcon : MonoBehaviour {

    public ItemIconNormal itemIcon;
    public TweenPosition tweenPosJump;
    public TweenPosition tweenPos;
    public TweenScale tweenScale;
    public TweenAlpha tweenAlpha;

    public event EventWithNoArgs finishEvent;

    private Transform myTransform;

    private Transform camTransform;

    private float disappearX;

    void Awake() {
        myTransform = transform;
    }

    public void ShowIcon(Transform camT, int pItemID, Vector3 pPosition, float pDisappearX) {
        camTransform = camT;
        itemIcon.InitItemIcon(pItemID,false);
        disappearX = pDisappearX;
        if (camTransform != null) {
            Vector3 screenPoint = camTransform.camera.WorldToScreenPoint(pPosition);
            // If camT is null, the icon keeps its current local position and jumps from there.
            myTransform.localPosition = UsefulMath.recountOnScreen(screenPoint);
        }
        
        tweenPosJump.from = myTransform.localPosition;
        tweenPosJump.to = myTransform.localPosition + Vector3.up * 120;
        tweenPosJump.enabled = true;
    }

    public void disappear() {
        tweenPos.from = myTransform.localPosition;
        // The target sits disappearX in from the right edge of the real screen width and 30 units
        // below the top.
        tweenPos.to = new Vector3(UsefulMath.getRealWidth() - disappearX, UsefulMath.getRealHeight() - 30f, 0);
        tweenPos.enabled = true;
        tweenScale.enabled = true;
        tweenAlpha.from = 1;
        tweenAlpha.to = 0;
        tweenAlpha.enabled = true;
    }

    public void finish() {
        if (finishEvent != null) {
            finishEvent();
        }
        // Listeners are notified at once, but the object is only removed 1.5 seconds later.
        Destroy(gameObject, 1.5f);
    }


}

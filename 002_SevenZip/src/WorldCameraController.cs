/*
 * Rotates rotateTrans around Y from horizontal drags, with inertia after release, and can also
 * auto-roll to a target angle. Drags feed rotateCam directly and record the last delta as speed.
 * moveEnd turns that speed into scrollVelocity, which Update eases to zero over inertiaDuration
 * seconds, measured from touchEndTime. rollTo reuses the same inertia path with a preset speed and
 * sets needFix, so rotateDelta is clamped to a window and the roll stops at the target. Every
 * rotation raises rotateEvent.
 */
using UnityEngine;

public class WorldCameraController : MonoBehaviour {

    public event EventWithNoArgs rotateEvent;

    public bool needFix = false;

    public Transform rotateTrans;
    public float currentRotattionY;

    //flexible scroll fields
    private const float inertia = 6f;               //how much inertia
    private const float inertiaDuration = 2f;
    
    private float scrollVelocity = 0.0f;    //current velocity            

    /// <summary>
    /// Bounds on rotateDelta, applied only while needFix is true; setRoundMin and setRoundMax set
    /// them.
    /// </summary>
    private float minRotateDelta = 0.0f;
    private float maxRotateDelta = 360.0f;
    /// <summary>
    /// Degrees added on top of currentRotattionY. rotateCam scales each input by 0.1 before adding
    /// it here.
    /// </summary>
    private float rotateDelta = 0.0f;

    private bool enableControl = true;

    private float speed = 0.0f;

    private float touchEndTime = 0.0f;

    private void OnEnable()
    {
        FingerGestures.OnDragBegin += moveStart;
        FingerGestures.OnDragMove += moveOn;
        FingerGestures.OnDragEnd += moveEnd;
    }

    private void OnDisable()
    {
        FingerGestures.OnDragBegin -= moveStart;
        FingerGestures.OnDragMove -= moveOn;
        FingerGestures.OnDragEnd -= moveEnd;
    }

    public void enableManualControl(bool pEnabled) {
        enableControl = pEnabled;
    }

    public void setFixed(bool pFixed) {
        needFix = pFixed;
    }

    public void disableRolling() {
        scrollVelocity = 0.0f;
        speed = 0.0f;
        touchEndTime = 0.0f;
    }

    public void rollTo(float pAngle) { // pAngle 0 - 360

        // The current local Y angle; the shorter direction to pAngle then decides which bound is
        // set.
        float localEulerY = (this.transform.localRotation.eulerAngles.y >= 0) ? this.transform.localRotation.eulerAngles.y : (360 + this.transform.localRotation.eulerAngles.y);

        setFixed(true);
        // The rotation restarts from the current angle with rotateDelta zeroed, so the bounds are
        // measured from this point.
        currentRotattionY = this.transform.localRotation.eulerAngles.y;

        rotateDelta = 0.0f;

        float rotateMax = 0.0f;

        // Example: rolling from 350 to 10. Since 10 < 350 and 350 - 10 = 340 > 180, rotateMax is
        // 20. The upper bound becomes 20 and speed is clamp(10, 30, 90) = 30, so the roll goes in
        // the positive direction.
        if (pAngle > localEulerY) {
            if ((pAngle - localEulerY) < 180) {
                rotateMax = pAngle - localEulerY;
                setRoundMax(rotateMax);
                // Speed is half the remaining angle, kept between 30 and 90 degrees.
                speed = Mathf.Clamp(Mathf.Abs(rotateMax) * 0.5f, 30.0f, 90.0f);
                rollLeft();
            } else {
                rotateMax = -(360 - (pAngle - localEulerY));
                setRoundMin(rotateMax);
                speed = -1 * Mathf.Clamp(Mathf.Abs(rotateMax) * 0.5f, 30.0f, 90.0f);
                rollRight();
            }
        } else {
            if ((localEulerY - pAngle) > 180) {
                rotateMax = 360 - (localEulerY - pAngle);
                setRoundMax(rotateMax);
                speed = Mathf.Clamp(Mathf.Abs(rotateMax) * 0.5f, 30.0f, 90.0f);
                rollLeft();
            } else {
                rotateMax = pAngle - localEulerY;
                setRoundMin(rotateMax);
                speed = -1 * Mathf.Clamp(Mathf.Abs(rotateMax) * 0.5f, 30.0f, 90.0f);
                rollRight();
            }
        }
    }

    private void rollLeft() {
        // Moving touchEndTime back by 0.8 s makes Update start the ease-out 40% of the way through
        // inertiaDuration.
        touchEndTime = Time.time - 0.8f;
        rotateCam(speed);
        // The starting velocity is speed times 6^2.4, about 73.7 times speed.
        scrollVelocity = speed * Mathf.Pow(inertia , 2.4f);
    }

    private void rollRight() {
       touchEndTime = Time.time - 0.8f;
       rotateCam(speed);
       scrollVelocity = speed * Mathf.Pow(inertia , 2.4f);        
    }

    /// <summary>
    /// Clamps to -360..0 and makes that the lower bound, with the upper bound at 360 minus its
    /// size. For example, -90 gives a window of -90 to 270.
    /// </summary>
    private void setRoundMin(float pAngle) {
        pAngle = Mathf.Clamp(pAngle , -360 , 0);
        minRotateDelta = pAngle;
        maxRotateDelta = 360 - Mathf.Abs(pAngle);
    }

    /// <summary>
    /// Clamps to 0..360 and makes that the upper bound. For example, 20 gives a window of -340 to
    /// 20.
    /// </summary>
    private void setRoundMax(float pAngle) {
        pAngle = Mathf.Clamp(pAngle, 0, 360);
        minRotateDelta = -Mathf.Abs(360 - pAngle);
        maxRotateDelta = pAngle;
    }


    private void Update()
    {

        if (Mathf.Abs(scrollVelocity) > 0.0001f)
        {
            // val runs from 0 at touchEndTime to 1 after inertiaDuration, and the lerped velocity
            // is scaled by frame time. Motion stops when a bound is hit or when val reaches 1.
            float val = (Time.time - touchEndTime) / inertiaDuration;
            float val1 = Mathf.Lerp(scrollVelocity, 0, val);

            bool over = rotateCam(val1 * Time.deltaTime);
            if (over) {
                scrollVelocity = 0.0f;
            }

            if (val >= 1.0f) {
                scrollVelocity = 0.0f;
            }
        }

        if (!enableControl) {
            return;
        }

        // A fresh single touch cancels any leftover inertia.
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
        {
            scrollVelocity = 0.0f;
        }
    }

    private void moveStart(Vector2 pFingerPos, Vector2 pStartPos)
    {

        if (!enableControl) {
            return;
        }
        scrollVelocity = 0.0f;
    }

    private void moveOn(Vector2 pFingerPos, Vector2 pDelta)
    {

        if (!enableControl) {
            return;
        }     
        scrollVelocity = 0.0f;
        rotateCam(pDelta.x);
        speed = pDelta.x;
    }

    private void moveEnd(Vector2 pFingerPos)
    {

        if (!enableControl) {
            return;
        }     

        touchEndTime = Time.time;
        // The release velocity is the last drag delta times inertia (6); for example, a final
        // delta of 10 starts at 60.
        scrollVelocity = speed * inertia;        
    }

    private bool rotateCam(float pRotateNum) {

        bool tNeedFix = false;

        // A delta of 50 turns the view by 5 degrees.
        rotateDelta += pRotateNum * 0.1f;

        // The return value is true only when a bound was hit; Update uses it to end the roll.
        if (needFix) {
            if (rotateDelta <= minRotateDelta) {
                tNeedFix = true;
                rotateDelta = minRotateDelta;
            } else if(rotateDelta >= maxRotateDelta) {
                tNeedFix = true;
                rotateDelta = maxRotateDelta;
            }
        }

        rotateTrans.localRotation = Quaternion.Euler(
            0, 
            currentRotattionY + rotateDelta,
            0);

       if (rotateEvent != null) {

           rotateEvent();
       }
        
       return tNeedFix;
    }
}

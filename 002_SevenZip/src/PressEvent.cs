/*
 * Turns a press-and-hold on an NGUI event trigger into a counting sequence. A press resets the
 * count, ticks once at once, then repeats every timeInterval seconds until release. Each tick adds
 * mAddDelta and reports the running count through tickEvent. startEvent and endEvent report the
 * count at press and at release.
 */
using UnityEngine;

[RequireComponent(typeof(UIEventTrigger))]
[RequireComponent(typeof(BoxCollider))]
public class PressEvent : MonoBehaviour
{
    public float timeInterval = 1;
    public int mAddDelta = 1;

    [HideInInspector]
    public EventWithOneArg<int> startEvent;
    [HideInInspector]
    public EventWithOneArg<int> endEvent;
    [HideInInspector]
    public EventWithOneArg<int> tickEvent;

    int mSelectCount;
    private UIEventTrigger mEventTrigger;

    void Awake()
    {
        mEventTrigger = gameObject.GetComponent<UIEventTrigger>();
        mEventTrigger.onPress.Add(new EventDelegate(OnPressHandle));
        mEventTrigger.onRelease.Add(new EventDelegate(OnReleaseHandle));
    }

    void OnPressHandle()
    {
        mSelectCount = 0;

        // The immediate tick runs before startEvent, so startEvent already sees mAddDelta rather
        // than zero, which is 1 with the defaults.
        OnTickHandle();
        InvokeRepeating("OnTickHandle", timeInterval, timeInterval);
        if (startEvent != null)
        {
            startEvent(mSelectCount);
        }
    }

    public void OnReleaseHandle()
    {

        CancelInvoke("OnTickHandle");
        if (endEvent != null)
        {
            endEvent(mSelectCount);
        }
    }

    void OnTickHandle()
    {
        mSelectCount += mAddDelta;
        if (tickEvent != null)
        {
            tickEvent(mSelectCount);
        }
    }

    /// <summary>
    /// 设置事件触发间隔
    /// </summary>
    public void SetTimeTnterval(float pTimeInterval)
    {
        // Takes effect on the next press, since a running InvokeRepeating keeps the interval it
        // was started with.
        timeInterval = pTimeInterval;
    }

    public void SetAddDelta(int pAddDelta)
    {
        mAddDelta = pAddDelta;
    }
}

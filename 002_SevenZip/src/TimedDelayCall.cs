/*
 * Schedules delegate calls after a delay, optionally repeated, by attaching one TimedDelayCall
 * component per scheduled call to the target GameObject. A static dictionary maps each target to
 * its live call components so the static methods can find, replace or cancel them. Scheduling a
 * delegate again on the same target first cancels the earlier call. Each component counts down in
 * Update, fires its delegate, and for repeats re-arms a timer until the count runs out. It then
 * removes itself from the dictionary and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 延迟一差时间执行函数调用。
/// </summary>
public class TimedDelayCall : MonoBehaviour
{
    /// <summary>
    /// Keys whose GameObject has been destroyed compare equal to null through Unity's equality
    /// overload; every public static method prunes them first through clearDestroyed.
    /// </summary>
    private static Dictionary<GameObject, List<TimedDelayCall>> callDics = new Dictionary<GameObject, List<TimedDelayCall>>();
    public static void startCalling(GameObject pTarget, float pDelay, EventWithNoArgs pFunc)
    {
        // A negative delay schedules nothing and leaves any existing call untouched. A delay of
        // zero is accepted and fires on the next Update.
        if(pDelay < 0)
        {
            return ;
        }

        clearDestroyed();
        if (!callDics.ContainsKey(pTarget))
        {
            callDics.Add(pTarget, new List<TimedDelayCall>());
        }
        // Cancelling a matching delegate first keeps a single pending call per delegate on each
        // target. Delegate equality matches the same method on the same target object, so a newly
        // created delegate still replaces the old call.
        stopCalling(pTarget, pFunc);
        TimedDelayCall newCall = pTarget.AddComponent<TimedDelayCall>();
        callDics[pTarget].Add(newCall);
        newCall.initCall(pTarget, pDelay, pFunc);
    }

    public static void startCalling(GameObject pTarget, float pDelay, EventWithParams pFunc, params System.Object[] pArgs)
    {
        if(pDelay < 0)
        {
            return ;
        }

        clearDestroyed();
        if (!callDics.ContainsKey(pTarget))
        {
            callDics.Add(pTarget, new List<TimedDelayCall>());
        }
        stopCallingWithParams(pTarget, pFunc);
        TimedDelayCall newCall = pTarget.AddComponent<TimedDelayCall>();
        callDics[pTarget].Add(newCall);
        newCall.initCall(pTarget, pDelay, pFunc, pArgs);
    }

    /// <summary>
    /// The first call comes after pDelay, then further calls come every pDelta seconds, pCount
    /// calls in all. With pDelay 1, pDelta 0.5 and pCount 3, calls fire at about 1, 1.5 and 2
    /// seconds.
    /// </summary>
    public static void startCallingRepeat(GameObject pTarget, float pDelay, EventWithNoArgs pFunc, float pDelta, int pCount)
    {
        if(pDelay < 0)
        {
            return ;
        }

        clearDestroyed();
        if (!callDics.ContainsKey(pTarget))
        {
            callDics.Add(pTarget, new List<TimedDelayCall>());
        }
        stopCalling(pTarget, pFunc);
        TimedDelayCall newCall = pTarget.AddComponent<TimedDelayCall>();
        callDics[pTarget].Add(newCall);
        newCall.initCallRepeat(pTarget, pDelay, pFunc, pDelta, pCount);
    }

    public static void startCallingRepeat(GameObject pTarget, float pDelay, EventWithParams pFunc, float pDelta, int pCount, params System.Object[] pArgs)
    {
        if(pDelay < 0)
        {
            return ;
        }

        clearDestroyed();
        if (!callDics.ContainsKey(pTarget))
        {
            callDics.Add(pTarget, new List<TimedDelayCall>());
        }
        stopCallingWithParams(pTarget, pFunc);
        TimedDelayCall newCall = pTarget.AddComponent<TimedDelayCall>();
        callDics[pTarget].Add(newCall);
        newCall.initCallRepeat(pTarget, pDelay, pFunc, pDelta, pCount, pArgs);
    }

    public static void stopCalling(GameObject pTarget, EventWithNoArgs pFunc)
    {
        clearDestroyed();
        if (callDics.ContainsKey(pTarget))
        {
            TimedDelayCall existCall = existFunc(pTarget, pFunc);
            if(existCall != null)
            {
                callDics[pTarget].Remove(existCall);
                Destroy(existCall);
            }
        }
    }

    public static void stopCallingWithParams(GameObject pTarget, EventWithParams pFunc)
    {
        clearDestroyed();
        if (callDics.ContainsKey(pTarget))
        {
            TimedDelayCall existCall = existFunc(pTarget, pFunc);
            if (existCall != null)
            {
                callDics[pTarget].Remove(existCall);
                Destroy(existCall);
            }
        }
    }

    public static void stopAll(GameObject pTarget)
    {
        clearDestroyed();
        if (callDics.ContainsKey(pTarget))
        {
            // Components already destroyed compare equal to null and are skipped. The target's
            // entry is then dropped, so later stops on it do nothing until something is scheduled
            // again.
            foreach (TimedDelayCall tDelayCall in callDics[pTarget])
            {
                if(tDelayCall != null)
                {
                    Destroy(tDelayCall);
                }
            }
            callDics[pTarget].Clear();
            callDics.Remove(pTarget);
        }
    }

    /**
     * 返回处理相同方法的call对象.
     * */
    private static TimedDelayCall existFunc(GameObject pTarget, EventWithNoArgs pFunc)
    {
        TimedDelayCall returnCall = null;
        // Returns the first component whose stored delegate equals pFunc, or null when none does.
        foreach (TimedDelayCall tDelayCall in callDics[pTarget])
        {
            if (tDelayCall.isFunc(pFunc))
            {
                returnCall = tDelayCall;
                break;
            }
        }
        return returnCall;
    }

    private static TimedDelayCall existFunc(GameObject pTarget, EventWithParams pFunc)
    {
        TimedDelayCall returnCall = null;
        foreach (TimedDelayCall tDelayCall in callDics[pTarget])
        {
            if (tDelayCall.isFunc(pFunc))
            {
                returnCall = tDelayCall;
                break;
            }
        }
        return returnCall;
    }

    private static void clearDestroyed()
    {
        // Keys are collected first and removed afterwards because changing a Dictionary while
        // enumerating its Keys throws.
        List<GameObject> deleteList = new List<GameObject>();
        foreach(GameObject go in callDics.Keys)
        {
            if(go == null)
            {
                deleteList.Add(go);
            }
        }
        foreach(GameObject go in deleteList)
        {
            callDics.Remove(go);
        }
    }

    // --------------------------------- 以下是单个的TimmedCall对象 ---------------------
    private GameObject target;
    /// <summary>
    /// Seconds left before the first call; Update counts it down while isWaiting is set.
    /// </summary>
    public float delayTime;
    private EventWithNoArgs funcWithoutArgs;
    private EventWithParams funcWithArgs;
    private System.Object[] funcParams;
    private bool isRepeat = false;
    private float repeatDelta;
    private int repeatCount;
    /// <summary>
    /// Set once a repeated call has fired and more remain; it drives the repeatTimer countdown in
    /// Update.
    /// </summary>
    private bool startRepeat = false;
    private float repeatTimer;
    private bool isWaiting = false;
    /// <summary>
    /// Read from the component's own GameObject, which is the target when the static methods add
    /// it, so that target's timing scales all countdowns.
    /// </summary>
    private SWP_InternalTimedGameObject timedObject = null;
    void Update()
    {
		float deltaTime = timedObject == null ? Time.deltaTime : timedObject.TimedDeltaTime();

        // Both blocks run in the same frame. Right after the delay fires, the first repeat
        // interval already has this frame's delta taken off.
        if(isWaiting)
        {
            delayTime -= deltaTime;
            if (delayTime <= 0)
            {
                executeCalling();
            }
        }

        if (startRepeat)
        {
            repeatTimer -= deltaTime;
            if (repeatTimer <= 0)
            {
                repeatOnce();
            }
        }
    }

    /// <summary>
    /// 开始计时方法并调用。
    /// </summary>
    /// <param name="pTarget">Target.</param>
    /// <param name="pDelay">延迟时间.</param>
    /// <param name="pFunc">标准函数指针.</param>
    public void initCall(GameObject pTarget, float pDelay, EventWithNoArgs pFunc)
    {
        timedObject = gameObject.GetComponent<SWP_InternalTimedGameObject>();
        target = pTarget;
        delayTime = pDelay;
        funcWithoutArgs = pFunc;
        isRepeat = false;

        isWaiting = true;
    }

    /// <summary>
    /// pArgs is stored as given and later passed as one array to funcWithArgs.
    /// </summary>
    public void initCall(GameObject pTarget, float pDelay, EventWithParams pFunc, params System.Object[] pArgs)
    {
        timedObject = gameObject.GetComponent<SWP_InternalTimedGameObject>();
        target = pTarget;
        delayTime = pDelay;
        funcWithArgs = pFunc;
        funcParams = pArgs;
        isRepeat = false;

        isWaiting = true;
    }

    public void initCallRepeat(GameObject pTarget, float pDelay, EventWithNoArgs pFunc, float pDelta, int pCount)
    {
        timedObject = gameObject.GetComponent<SWP_InternalTimedGameObject>();
        target = pTarget;
        delayTime = pDelay;
        funcWithoutArgs = pFunc;
        isRepeat = true;
        repeatDelta = pDelta;
        repeatCount = pCount;

        isWaiting = true;
    }

    public void initCallRepeat(GameObject pTarget, float pDelay, EventWithParams pFunc, float pDelta, int pCount, params System.Object[] pArgs)
    {
        timedObject = gameObject.GetComponent<SWP_InternalTimedGameObject>();
        target = pTarget;
        delayTime = pDelay;
        funcWithArgs = pFunc;
        funcParams = pArgs;
        isRepeat = true;
        repeatDelta = pDelta;
        repeatCount = pCount;

        isWaiting = true;
    }

    public bool isFunc(EventWithNoArgs pFunc)
    {
        return funcWithoutArgs == pFunc;
    }

    public bool isFunc(EventWithParams pFunc)
    {
        return funcWithArgs == pFunc;
    }


    private void executeCalling()
    {
        isWaiting = false;

        if (isRepeat)
        {
            repeatOnce();
        }
        else
        {
            // Both delegates are invoked when set. Each init overload sets only one of them on a
            // fresh component, so one call normally happens.
            if (funcWithoutArgs != null)
            {
                funcWithoutArgs();
            }
            if (funcWithArgs != null)
            {
                funcWithArgs(funcParams);
            }
            // The target's entry may already have been dropped, so the removal is guarded before
            // the component destroys itself.
            if (callDics.ContainsKey(target))
            {
                callDics[target].Remove(this);
            }
            Destroy(this);
        }
    }

    private void repeatOnce()
    {
        // Decrementing before the call means a count of 1 or less yields a single call: 1 becomes
        // 0 and 0 becomes -1, and both end after this call.
        repeatCount--;
        if (funcWithoutArgs != null)
        {
            funcWithoutArgs();
        }
        if (funcWithArgs != null)
        {
            funcWithArgs(funcParams);
        }

        if (repeatCount > 0)
        {
            // Adding rather than assigning carries over a long frame's overshoot. If the timer
            // reached -0.1 with pDelta 0.5, the next call comes 0.4 s later, which keeps the
            // schedule from drifting.
            repeatTimer += repeatDelta;
            startRepeat = true;
        }
        else
        {
            startRepeat = false;
            if (callDics.ContainsKey(target))
            {
                callDics[target].Remove(this);
            }
            Destroy(this);
        }
    }
}

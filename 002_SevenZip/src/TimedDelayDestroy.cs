/*
 * Destroys a GameObject after a delay by adding a TimedDelayDestroy component to it that counts
 * down each frame. It uses the delta time of an SWP_TimedGameObject on the same object when one is
 * present.
 */
using UnityEngine;

/*delaydestroy类：Mono下挂载类，用于在指定时间后destroy掉目标对象*/
public class TimedDelayDestroy : MonoBehaviour
{
    float delayTime;
    GameObject target;
    bool isWaiting = false;
    SWP_TimedGameObject timedObject = null;

    public static void delayDestroy(GameObject pTarget, float pDelay)
    {
        if (pTarget == null)
        {
            return;
        }

        TimedDelayDestroy delayDestroy = pTarget.AddComponent<TimedDelayDestroy>();
        delayDestroy.initDestroy(pTarget, pDelay);
    }

    private void Update()
    {
        float deltaTime = timedObject == null ? Time.deltaTime : ((SWP_InternalTimedGameObject)timedObject).TimedDeltaTime();
        if (isWaiting)
        {
            delayTime -= deltaTime;
            if (delayTime <= 0 && target != null)
            {
                isWaiting = false;
                // DestroyImmediate removes the object at once, together with this component, so
                // the countdown cannot run again.
                DestroyImmediate(target);
            }
        }
    }

    public void initDestroy(GameObject pTarget, float pDelay)
    {
        timedObject = gameObject.GetComponent<SWP_TimedGameObject>();
        delayTime = pDelay;
        target = pTarget;
        isWaiting = true;
    }

}

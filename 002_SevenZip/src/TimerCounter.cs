/*
 * Counts down a total in milliseconds and raises countEvent with the remaining total every
 * interval milliseconds. stopCounting and continueCounting pause and resume without resetting.
 * Reaching zero clamps the total and stops. Frame time comes from an SWP_TimedGameObject on the
 * same object when one is present.
 */
using UnityEngine;
/// <summary>
/// 计时器
/// </summary>
public class TimerCounter : MonoBehaviour
{
    public event EventWithOneArg<long> countEvent;

    long totalMS = 0;
    long interval = 0;
    long totalMSTimer = 0;
    bool isStart = false;
    SWP_TimedGameObject timedObject = null;

    public void startCountSeconds(long pTotalMS, long pInterval, bool pFirstCount = false)
    {
        totalMS = pTotalMS;
        interval = pInterval;
        totalMSTimer = pInterval;
        isStart = true;
        timedObject = GetComponent<SWP_TimedGameObject>();
        if (pFirstCount)
        {
            countOneTime();
        }
    }

    public void continueCounting()
    {
        isStart = true;
    }

    public void stopCounting()
    {
        isStart = false;
    }

    public bool isCounting()
    {
        return isStart;
    }

    void Update()
    {
        if (!isStart)
        {
            return;
        }

        float deltaTime = timedObject == null ? Time.deltaTime : ((SWP_InternalTimedGameObject)timedObject).TimedDeltaTime();
        // Frame time is cut to whole milliseconds; a 16.7 ms frame takes off 16.
        totalMSTimer -= (long)(deltaTime * 1000);

        if (totalMSTimer <= 0)
        {
            // Adding the interval back keeps leftover time. With interval 1000 and a total of
            // 3000, the event reports 2000, 1000, then 0 and stops.
            totalMSTimer += interval;
            totalMS -= interval;
            if (totalMS <= 0)
            {
                totalMS = 0;
                isStart = false;
            }

            countOneTime();
        }

    }

    private void countOneTime()
    {
        if (countEvent != null)
        {
            countEvent(totalMS);
        }
    }
}

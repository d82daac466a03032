/*
 * Plays a list of position tweens as a stagger. Each run sets entry i's delay to i times
 * mDelayTime before starting all of them, and setDuration gives them one shared length.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenPositionCtr : MonoBehaviour 
{
    public float mDelayTime;
    //只适合位置移动的

    public List<TweenPosition> mTweenPositionList;

    public void PlayForward()
    {  
        for (int i = 0; i < mTweenPositionList.Count; i++)
        {
            // For example, mDelayTime 0.1 gives delays 0, 0.1 and 0.2 for three tweens.
            // PlayReverse uses the same order, so entry 0 leads in both directions.
            mTweenPositionList[i].delay = i * mDelayTime;
        }
        for (int i = 0; i < mTweenPositionList.Count; i++)
        {
            mTweenPositionList[i].PlayForward();
        }
    }

    public void PlayReverse()
    {
        for (int i = 0; i < mTweenPositionList.Count; i++)
        {
            mTweenPositionList[i].delay = i * mDelayTime;
        }
        for (int i = 0; i < mTweenPositionList.Count; i++)
        {
            mTweenPositionList[i].PlayReverse();
        }   
    }

    /// <summary>
    /// 统一修改
    /// </summary>
    public void setDuration(float pDuration)
    {
        for (int i = 0; i < mTweenPositionList.Count; i++)
        {
            mTweenPositionList[i].duration = pDuration;
        }   
    }
}

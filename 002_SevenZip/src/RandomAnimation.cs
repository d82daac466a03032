/*
 * On start, picks one of the states in the legacy Animation component at random and plays its clip
 * on loop; does nothing when there is no Animation or it holds no states.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomAnimation : MonoBehaviour
{
    void Start()
    {
        if (animation == null)
        {
            return ;
        }

        List<AnimationState> aniStateList = new List<AnimationState>();
        foreach(AnimationState animationState in animation)
        {
            aniStateList.Add(animationState);
        }

        if(aniStateList.Count <= 0)
        {
            return ;
        }

        int randomIndex = Random.Range(0, 10000) % aniStateList.Count;

        animation.clip = aniStateList[randomIndex].clip;
        animation.wrapMode = WrapMode.Loop;
        animation.Play();
    }
}

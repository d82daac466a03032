/*
 * Drives a hero's legacy Animation component and scripted movement. initActionManager indexes the
 * animation states by name prefix. The play methods switch clips and can return to idle when a
 * one-shot clip ends, and the speed methods rescale the attack and move clips to match the hero's
 * current stats. Movement tweens the hero to a point, and locating walks a queued list of points
 * one at a time before notifying the hero. Pending calls are scheduled on this object through
 * TimedDelayCall, and each starter cancels the calls it would conflict with.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroActionManager : MonoBehaviour
{
    public Hero master;
    /// <summary>
    /// Maps a name prefix to its state; states that share a prefix overwrite each other, so the
    /// last one found wins.
    /// </summary>
    private Dictionary<string, AnimationState> statesDic = new Dictionary<string, AnimationState>();
    /// <summary>
    /// Remaining waypoints for locating; the first entry is the current target.
    /// </summary>
    private List<Vector3> path;

    public void initActionManager(Hero pHero)
    {
        master = pHero;

        if (master.animationCom != null)
        {
            foreach (AnimationState tState in master.animationCom)
            {
                string pName = tState.name;
                // Only the part before the first underscore is kept, so a state named Attack_01 is
                // stored as Attack.
                int pIndex = pName.IndexOf("_");
                if (pIndex != -1)
                {
                    pName = pName.Substring(0, pIndex);
                }
                statesDic[pName] = tState;
            }
        }
    }

    public void changeAttackTime(float pTime, float pRatio)
    {
        // Speed changes are skipped while the hero has a time manager that is not running.
        if (master.timeManager != null && !master.timeManager.isRunning)
        {
            return;
        }

        String pAnimationName = "Attack";
        if (!statesDic.ContainsKey(pAnimationName))
        {
            return;
        }

        AnimationState pState = statesDic[pAnimationName];
        // Faster attacks shrink the clip to fit the interval: a 1.2 s clip with a 0.8 s interval
        // plays at speed 1.5. A clip already shorter than the interval is left alone.
        if (pRatio < 1.0f)
        {
            if (pTime < pState.length)
            {
                pState.speed = pState.length / pTime;
            }
        }
        else if (pRatio > 1.0f)
        {
            // Slower attacks change speed only under the Slow sign, and then every state, not just
            // Attack, plays at 1/ratio, so a ratio of 2 gives half speed. A ratio of exactly 1
            // changes nothing.
            if (master.signManager != null && master.signManager.hasControlledSign(HeroControlledSignType.Slow))
            {
                foreach (AnimationState p in statesDic.Values)
                {
                    p.speed = 1.0f / pRatio;
                }
            }
        }
    }

    public void changeMoveTime(float pRatio)
    {
        if (master.timeManager != null && !master.timeManager.isRunning)
        {
            return;
        }

        String pAnimationName = "Move";
        if (!statesDic.ContainsKey(pAnimationName))
        {
            return;
        }

        AnimationState pState = statesDic[pAnimationName];
        // The ratio is used directly as the playback speed, so 2 plays the move clip twice as
        // fast.
        pState.speed = pRatio;
    }

    public void keepProperty()
    {
        // Both ratios compare current stats with the hero's base values; an attack ratio below 1
        // means a shorter interval than the base one.
        changeAttackTime(master.property.attackInterval, master.property.attackInterval / HeroDataStore.getDataByHeroID(master.property.heroID).attckInterval);
        changeMoveTime(master.property.speed / HeroDataStore.getDataByHeroID(master.property.heroID).speed);
    }

    public float playOnce(string pAnimationName, bool pAutoRecover = false)
    {
        AnimationState pState = null;
        if (statesDic.ContainsKey(pAnimationName))
        {
            pState = statesDic[pAnimationName];
        }
        // An unknown name returns 0 without touching the current clip.
        if (pState != null)
        {
            pState.wrapMode = WrapMode.Once;
            if (pAutoRecover)
            {
                // With auto recovery, a request for the clip already playing keeps it running and
                // returns its length instead of restarting it.
                if (master.animationCom.isPlaying)
                {
                    if (master.animationCom.clip != null 
                        && master.animationCom.clip.name.Equals(pState.clip.name))
                    {
                        return master.animationCom.clip.length;
                    }
                    else
                    {
                        TimedDelayCall.stopCalling(gameObject, stand);
                        master.animationCom.Stop();
                    }
                }
            }
            else
            {
                // Without auto recovery, any pending return to idle is cancelled so it does not
                // cut the one-shot clip short.
                TimedDelayCall.stopCalling(gameObject, stand);
                if (master.animationCom.isPlaying)
                {
                    master.animationCom.Stop();
                }
            }
            master.animationCom.clip = pState.clip;
            master.animationCom.Play();
            if (pAutoRecover)
            {
                // Returns to idle once the clip's length has passed.
                TimedDelayCall.startCalling(gameObject, pState.length, stand);
            }

            return pState.length;
        }

        return 0;
    }

    public void playLoop(string pAnimationName)
    {
        AnimationState pState = null;
        if (statesDic.ContainsKey(pAnimationName))
        {
            pState = statesDic[pAnimationName];
        }
        if (pState != null)
        {
            pState.wrapMode = WrapMode.Loop;
            if (master.animationCom.isPlaying)
            {
                // A request for the looping clip already playing leaves it running from its
                // current point.
                if (master.animationCom.clip != null 
                    && master.animationCom.clip.name.Equals(pState.clip.name))
                {
                    return;
                }
                master.animationCom.Stop();
            }
            master.animationCom.clip = pState.clip;
            master.animationCom.Play();
        }
    }

    public void walk()
    {
        playLoop("Move");
    }

    public void stand()
    {
        // Cancels any scheduled return to idle so it does not fire again later.
        TimedDelayCall.stopCalling(gameObject, stand);

        playLoop("Idle");
    }

    public void victory()
    {
        float tTime = playOnce("Victory");
        TimedDelayCall.startCalling(gameObject, tTime, victoryOver);
    }

    private void victoryOver()
    {
        // Idles between victory clips, then replays victory after 1 to 2 seconds, so the two
        // methods keep alternating.
        stand();

        TimedDelayCall.startCalling(gameObject, UnityEngine.Random.Range(1.0f, 2.0f), victory);
    }

    public void die()
    {
        float tTime = playOnce("Down");

        HeroMetadata data = HeroDataStore.getDataByHeroID(master.property.heroID);
        // The death sound uses the model of avatar index 0 and is skipped when the hero has no
        // metadata.
        if (data != null)
            Singleton<SoundManager>.Instance.playHeroDeadSound(HeroDataStore.getModelIdOfAvatarIndex(data, 0));
    }

    public float moveWithAnimation(Vector3 tPosition, string tAnimationName, float speed = 20)
    {
        master.unlockTarget();

        float tDistance = Vector3.Distance(master.transform.position, tPosition);
        // The duration is distance over speed: 10 units at the default 20 takes 0.5 seconds. The
        // caller gets this back to schedule what comes next.
        float tTime = tDistance / speed;
        if (!string.IsNullOrEmpty(tAnimationName))
            playLoop(tAnimationName);
        master.transform.LookAt(tPosition);
        MoveTween.moveTo(master.gameObject, tPosition, tTime, gameObject);

        return tTime;
    }

    public void cancelMove()
    {
        MoveTween.clearMove(master.gameObject);
    }

    public void locate(List<Vector3> pPath)
    {
        // The path is copied, so later changes to the caller's list do not affect locating.
        path = new List<Vector3>();

        foreach (Vector3 t in pPath)
        {
            path.Add(t);
        }

        // The move animation plays at double speed to match the doubled movement speed used in
        // startLocating.
        changeMoveTime(2.0f);

        startLocating();
    }

    public void cancelLocate()
    {
        // Stops the turn tween, the move and the pending waypoint callback, then empties the path
        // so a late finishLocating returns early.
        iTween.Stop(master.gameObject);
        cancelMove();
        TimedDelayCall.stopCalling(gameObject, finishLocating);
        if (path != null)
        {
            path.Clear();
        }
    }

    private void startLocating()
    {
        // Requires a non-empty path, because the first entry is read without a check.
        Vector3 pPos = path[0];
        // Turns toward the waypoint over 0.5 seconds while any earlier move is cleared and a new
        // one starts at twice the hero's speed.
        iTween.LookTo(master.gameObject, pPos, 0.5f);
        cancelMove();
        float pTime = moveWithAnimation(pPos, "Move", master.property.speed * 2.0f);
        TimedDelayCall.startCalling(gameObject, pTime, finishLocating);
    }

    private void finishLocating()
    {
        // An empty path means locating was cancelled, so nothing more happens.
        if (path.Count <= 0)
        {
            return;
        }

        // Drops the waypoint just reached; the next one, if any, starts at once.
        path.RemoveAt(0);

        if (path.Count > 0)
        {
            startLocating();
        }
        else
        {
            // At the end, move speed goes back to normal, the hero idles and is told it has
            // arrived.
            changeMoveTime(1.0f);
            stand();
            master.notifyLocated();
            TimedDelayCall.stopCalling(gameObject, finishLocating);
        }
    }
}

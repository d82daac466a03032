/*
 * Runs each hero on its own time group so the hero can be paused, resumed or singled out for a
 * focus "show time". initHeroTimeManager must come first: it creates a group controller keyed by
 * the hero's position ID and registers timed components for the hero, every transform under its
 * body root and two tweens in timedObjects. Pausing and resuming then act on that whole list at
 * once. Update adds to existingTime only between startTimer and stopTimer. showStart registers the
 * hero with HeroManager and enters show time, and resumeHero leaves it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroTimeManager : MonoBehaviour {
    public float existingTime;
    public bool isRunning;
    //超级英雄展示期限
    public bool inProtectPeriod;

    private SWP_TimeGroupController timeController;
    public List<SWP_InternalTimedGameObject> timedObjects = new List<SWP_InternalTimedGameObject>();
    private SWP_TimedGameObject myTimeObject;

    private Hero master;
    private bool isTiming;

    void Update()
    {
        if (!isTiming)
        {
            return;
        }
        existingTime += timeDelta();
    }
    /// <summary>
    /// Static, so one lock is shared by every hero and their addShowTime/reduceShowTime calls never
    /// overlap.
    /// </summary>
    private static object focusLock = new object();

    public float timeDelta() {
        // Looked up on every call, not cached; without a SWP_TimedGameObject on the animation
        // object the plain frame delta is used, so the timer ignores pauses.
        SWP_TimedGameObject swpTimeObj = master.animationCom.GetComponent<SWP_TimedGameObject>();
        return (swpTimeObj == null ? Time.deltaTime : swpTimeObj.TimedDeltaTime());
    }

    public void initHeroTimeManager(Hero pMaster) {
        master = pMaster;
        isRunning = true;

        timeController = gameObject.AddComponent<SWP_TimeGroupController>();
        timeController.GroupID = master.property.heroPositionID;
        myTimeObject = master.gameObject.AddComponent<SWP_TimedGameObject>();
        myTimeObject.ControllerGroupID = timeController.GroupID;
        myTimeObject.TimeGroupController = timeController;
        timedObjects.Add(myTimeObject);
        // GetComponentsInChildren includes bodyRoot itself, so the root gets a timed component
        // too.
        addControlledObject(master.bodyRoot);
        SWP_TimediTween tween1 = master.gameObject.AddComponent<SWP_TimediTween>();
        tween1.ControllerGroupID = timeController.GroupID;
        tween1.TimeGroupController = timeController;
        timedObjects.Add(tween1);
        tween1 = master.animationCom.gameObject.AddComponent<SWP_TimediTween>();
        tween1.ControllerGroupID = timeController.GroupID;
        tween1.TimeGroupController = timeController;
        timedObjects.Add(tween1);
    }

    public void addControlledObject(GameObject pObj) {
        SWP_InternalTimedGameObject swpObj = null;

        foreach (var trans in pObj.GetComponentsInChildren<Transform>()) {
            swpObj = trans.gameObject.AddComponent<SWP_TimedGameObject>();
            swpObj.ControllerGroupID = timeController.GroupID;
            swpObj.TimeGroupController = timeController;
            // New objects copy the current state, so parts added while the hero is paused stay
            // paused.
            if (isRunning) {
                swpObj.setResume();
            } else {
                swpObj.setPause();
            }
            timedObjects.Add(swpObj);
        }
    }

    public void startTimer() {
        isTiming = true;
        // Starting also resets the count, so each start measures from zero.
        existingTime = 0f;
    }

    public void stopTimer() {
        isTiming = false;
        existingTime = 0f;
    }

    public void pauseHero() {
        isRunning = false;
        timeController.pauseList(timedObjects, null);
    }

    public void resumeHero() {
        // Leaving show time first puts the hero back on HeroLayer and clears the focus flags
        // before the group resumes.
        exitShowTime();
        isRunning = true;
        timeController.resumeList(timedObjects, null);
        master.actionManager.keepProperty();
    }

    public void enterShowTime() {
        Tools.SetGameObjectLayer(master.gameObject, GameLayer.SpecialHeroLayer);
        inProtectPeriod = true;
        master.isInFocus = true;
        
        isRunning = true;
        timeController.resumeList(timedObjects, myTimeObject);
        master.actionManager.keepProperty();
        // The order matters: the whole list, myTimeObject included, is resumed first, and then the
        // hero's own object alone is paused again.
        myTimeObject.setPause();
    }

    public void exitShowTime() {
        Tools.SetGameObjectLayer(master.gameObject, GameLayer.HeroLayer);
        inProtectPeriod = false;
        master.isInFocus = false;        
    }

    public void showStart() {        
        // Heroes that are not focusable skip both the HeroManager bookkeeping and show time.
        if (master.isFocusable) {
            lock (focusLock) {
                Singleton<HeroManager>.Instance.addShowTime(master.myGroup, master.property.heroID);
                enterShowTime();
            }
        }
    }

    public void showOver() {
        if (master.isFocusable) {
            lock (focusLock) {
                // Only the HeroManager count changes here; layer and focus flags stay until
                // exitShowTime runs through resumeHero.
                Singleton<HeroManager>.Instance.reduceShowTime(master.myGroup, master.property.heroID);
            }
        }
    }
}

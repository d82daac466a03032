/*
 * Revives a hero in stages. Entry clears the hero, plays die, marks isRebirthing and schedules
 * getReady with readyTime. The next executeState then restores hasKiller, visibility, HP, timer,
 * cure and liberator, and plays the Rebirth clip. rebirthOK runs 1.2 before the clip ends to clear
 * isRebirthing and notify effects. rebirthOver runs at the end and leads to Stay. exitState clears
 * the flag and cancels all three calls.
 */
using UnityEngine;

public class HeroState_Rebirth : BaseState<Hero>
{
    private bool isReady;
    private bool isAlive;
    private Hero master;

    /// <summary>
    /// Delay passed to TimedDelayCall before the revive begins.
    /// </summary>
    private float readyTime = 2f;

    public override void enterState(Hero pStateEnt)
    {
        master = pStateEnt;
        master.clear();
        master.actionManager.die();
        master.isRebirthing = true;

        TimedDelayCall.startCalling(this.gameObject, readyTime, getReady);
    }

    public override void executeState(Hero pStateEnt)
    {
        if (isReady)
        {
            // Cleared first so the restore and the two schedules run once per ready signal.
            isReady = false;
            pStateEnt.hasKiller = false;
            pStateEnt.showSelf(0f);
            pStateEnt.changeHP(pStateEnt.property.maxHp, true);
            pStateEnt.timeManager.startTimer();
            pStateEnt.startPersistentCure();
            pStateEnt.skillManager.resetLiberator();
            float t = pStateEnt.actionManager.playOnce("Rebirth", false);
            // Example: a 3.0 Rebirth clip gives rebirthOK at 1.8 and rebirthOver at 3.0.
            TimedDelayCall.startCalling(this.gameObject, t - 1.2f, rebirthOK);
            TimedDelayCall.startCalling(this.gameObject, t, rebirthOver);
        }

        if (isAlive)
        {
            isAlive = false;
            pStateEnt.stateManager.changeState(HeroStateType.Stay);
        }
    }

    public override void exitState(Hero pStateEnt)
    {
        // Cleared here too, so leaving before rebirthOK runs does not leave the hero marked as
        // reviving.
        pStateEnt.isRebirthing = false;

        TimedDelayCall.stopCalling(this.gameObject, getReady);
        TimedDelayCall.stopCalling(this.gameObject, rebirthOK);
        TimedDelayCall.stopCalling(this.gameObject, rebirthOver);
    }

    void getReady()
    {
        isReady = true;
    }

    void rebirthOK()
    {
        master.isRebirthing = false;
        master.notifyEffect();
    }

    void rebirthOver()
    {
        isAlive = true;
    }
}

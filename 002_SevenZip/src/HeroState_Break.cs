/*
 * Cancels the current skill, plays the Hit animation once, and returns to Stay when delayRecover
 * runs after the clip's length.
 */
using UnityEngine;

public class HeroState_Break : BaseState<Hero>
{
    private float hitTime;
    private bool hitOver;

    public override void enterState(Hero pStateEnt)
    {
        hitOver = false;
        pStateEnt.skillManager.repealCurrentSkill();
        // The value returned by playOnce becomes the delay for delayRecover.
        hitTime = pStateEnt.actionManager.playOnce("Hit", false);
        TimedDelayCall.startCalling(this.gameObject, hitTime, delayRecover);
    }

    public override void executeState(Hero pStateEnt)
    {
        if (hitOver)
        {
            hitOver = false;
            // hitOver is cleared before changeState, so Stay is requested only once.
            pStateEnt.stateManager.changeState(HeroStateType.Stay);
        }
    }

    public override void exitState(Hero pStateEnt)
    {
        // Cancels a pending delayRecover, so leaving early does not set hitOver later.
        TimedDelayCall.stopCalling(this.gameObject, delayRecover);
    }

    void delayRecover()
    {
        hitOver = true;
    }
}

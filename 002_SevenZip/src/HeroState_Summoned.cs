/*
 * Starts a summoned hero's timer, cure and liberator, plays the Born clip once, and moves to Stay
 * when summonOver runs at the clip's end.
 */
using UnityEngine;

public class HeroState_Summoned : BaseState<Hero>
{
    private bool isOut;

    public override void enterState(Hero pStateEnt)
    {
        isOut = false;
        pStateEnt.timeManager.startTimer();
        pStateEnt.startPersistentCure();
        pStateEnt.skillManager.resetLiberator();
        // The clip length returned by playOnce sets the delay for summonOver.
        float time = pStateEnt.actionManager.playOnce("Born", false);
        TimedDelayCall.startCalling(this.gameObject, time, summonOver);
    }

    public override void executeState(Hero pStateEnt)
    {
        if (isOut)
        {
            // Cleared before changeState, so Stay is requested only once.
            isOut = false;
            pStateEnt.stateManager.changeState(HeroStateType.Stay);
        }
    }

    public override void exitState(Hero pStateEnt)
    {
        // Cancels summonOver if the state is left before the clip ends.
        TimedDelayCall.stopCalling(this.gameObject, summonOver);
    }

    void summonOver()
    {
        isOut = true;
    }
}

/*
 * Applies the same teardown as the Wait state on entry, then ends in a pose. Normal heroes play
 * the victory action, while summoned heroes just stand. Nothing happens on execute or exit.
 */
using UnityEngine;

public class HeroState_Win : BaseState<Hero>
{
    public override void enterState(Hero pStateEnt)
    {
        Tools.SetGameObjectLayer(pStateEnt.gameObject, GameLayer.HeroLayer);
        pStateEnt.unlockTarget();
        pStateEnt.clearOffset();
        pStateEnt.stopPersistentCure();
        pStateEnt.timeManager.stopTimer();
        pStateEnt.skillManager.stopLoading();
        pStateEnt.skillManager.repealCurrentSkill();
        pStateEnt.skillManager.resetLiberateCount();
        pStateEnt.signManager.clearAllSigns();
        pStateEnt.buffManager.clearBuff();

        // Summoned heroes stand instead of playing victory.
        if (pStateEnt.isSummoned)
        {
            pStateEnt.actionManager.stand();
        }
        else
        {
            pStateEnt.actionManager.victory();
        }
    }

    public override void executeState(Hero pStateEnt)
    {

    }

    public override void exitState(Hero pStateEnt)
    {

    }
}

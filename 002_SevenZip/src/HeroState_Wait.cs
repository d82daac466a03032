/*
 * Resets a hero to idle standby. It moves the hero to the hero layer, drops target and offset, and
 * stops cure, timer and skill loading. It then cancels the current skill, resets the liberate
 * count, clears all signs and buffs, and stands the hero. executeState does nothing, so only an
 * outside call can change the state. Move checks whether the previous state was Wait to choose its
 * first step.
 */
using UnityEngine;

public class HeroState_Wait : BaseState<Hero>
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
        pStateEnt.actionManager.stand();
    }

    public override void executeState(Hero pStateEnt)
    {

    }

    public override void exitState(Hero pStateEnt)
    {

    }
}

/*
 * Keeps a hero standing and decides on each executeState whether to attack or move. With a target
 * in the attack area, it attacks once skills are ready, or moves if it needs a lock but has none.
 * With no target in range, it moves only when the nearest hero is not itself moving.
 */
using UnityEngine;

public class HeroState_Stay : BaseState<Hero>
{
    public override void enterState(Hero pStateEnt)
    {

    }

    public override void executeState(Hero pStateEnt)
    {
        pStateEnt.actionManager.stand();

        if (pStateEnt.hasTargetInAttackArea())
        {
            if (pStateEnt.needLockTarget())
            {
                // Holding a lock but with no ready skill, the hero stays and checks again on the
                // next call.
                if (pStateEnt.getMyLockedTarget() != null)
                {
                    if (pStateEnt.skillManager.isReady)
                    {
                        pStateEnt.stateManager.changeState(HeroStateType.Attack);
                    }
                }
                else
                {
                    pStateEnt.stateManager.changeState(HeroStateType.Move);
                }
            }
            else
            {
                if (pStateEnt.skillManager.isReady)
                {
                    pStateEnt.stateManager.changeState(HeroStateType.Attack);
                }
            }
        }
        else
        {
            Hero target = pStateEnt.getMyNearest();

            // A moving nearest hero is left to come closer; having no target at all also keeps the
            // hero in Stay.
            if (target != null)
            {
                if (target.stateManager.curStateType != HeroStateType.Move)
                {
                    pStateEnt.stateManager.changeState(HeroStateType.Move);
                }
            }
        }
    }

    public override void exitState(Hero pStateEnt)
    {

    }
}

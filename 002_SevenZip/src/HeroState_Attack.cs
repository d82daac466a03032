/*
 * Starts at most one skill on entry and, once it stops liberating, picks the next state. Under
 * Polymorph no skill starts. Under Silent only the base skill is used, and only without Deformity.
 * Otherwise a ready normal skill is used, else the base skill, again only without Deformity. The
 * follow-up check chooses Stay or Move from three things: targets in the attack area, the locked
 * target, and whether the nearest hero is moving.
 */
using UnityEngine;

public class HeroState_Attack : BaseState<Hero>
{
    /// <summary>
    /// Set at the end of enterState and cleared by the first completed check, so the follow-up runs
    /// once per entry.
    /// </summary>
    private bool hasStarted;

    public override void enterState(Hero pStateEnt)
    {
        hasStarted = false;

        // Under Polymorph nothing is started, so the first executeState moves straight on to
        // picking the next state.
        if (!pStateEnt.signManager.hasControlledSign(HeroControlledSignType.Polymorph))
        {
            if (pStateEnt.skillManager.hasReadyNormalSkill())
            {
                // Silent bars the normal skill even when it is ready. The base skill is used
                // instead unless Deformity also blocks it, in which case no skill starts.
                if (pStateEnt.signManager.hasControlledSign(HeroControlledSignType.Silent))
                {
                    if (!pStateEnt.signManager.hasControlledSign(HeroControlledSignType.Deformity))
                    {
                        pStateEnt.skillManager.liberateBaseSkill();
                    }
                }
                else
                {
                    pStateEnt.skillManager.liberateNormalSkill();
                }
            }
            else
            {
                if (!pStateEnt.signManager.hasControlledSign(HeroControlledSignType.Deformity))
                {
                    pStateEnt.skillManager.liberateBaseSkill();
                }
            }
        }

        hasStarted = true;
    }

    public override void executeState(Hero pStateEnt)
    {
        // Waits while the started skill is still liberating; a skill that never started passes at
        // once.
        if (hasStarted && !pStateEnt.skillManager.isLiberating)
        {
            hasStarted = false;

            if (pStateEnt.hasTargetInAttackArea())
            {
                // A hero that needs a lock but holds none goes to Move, where targets are locked.
                if (pStateEnt.needLockTarget())
                {
                    if (pStateEnt.getMyLockedTarget() != null)
                    {
                        pStateEnt.stateManager.changeState(HeroStateType.Stay);
                    }
                    else
                    {
                        pStateEnt.stateManager.changeState(HeroStateType.Move);
                    }
                }
                else
                {
                    pStateEnt.stateManager.changeState(HeroStateType.Stay);
                }
            }
            else
            {
                // No target in range: if the nearest hero is standing still, walk toward it. If it
                // is moving, or there is none, wait in Stay.
                Hero target = pStateEnt.getMyNearest();
                if (target != null)
                {
                    if (target.stateManager.curStateType != HeroStateType.Move)
                    {
                        pStateEnt.stateManager.changeState(HeroStateType.Move);
                    }
                    else
                    {
                        pStateEnt.stateManager.changeState(HeroStateType.Stay);
                    }
                }
                else
                {
                    pStateEnt.stateManager.changeState(HeroStateType.Stay);
                }
            }
        }
    }

    public override void exitState(Hero pStateEnt)
    {
        
    }
}

/*
 * Moves a hero toward its nearest target and switches to Attack or Stay on arrival. A Fixed sign
 * keeps it standing. Once reachTarget holds, it faces any locked target and attacks if skills are
 * ready. Otherwise it walks toward the nearest hero. A hero with attackDistanceType 0 locks that
 * hero and stops as soon as it is within attackDistance. Its destination is the lock offset or,
 * right after Wait, a one-unit step along world front or back.
 */
using UnityEngine;

public class HeroState_Move : BaseState<Hero>
{
    public override void enterState(Hero pStateEnt)
    {

    }

    public override void executeState(Hero pStateEnt)
    {
        // Fixed keeps the hero standing but still in Move, so this check repeats on each
        // executeState.
        if (pStateEnt.signManager.hasControlledSign(HeroControlledSignType.Fixed))
        {
            pStateEnt.actionManager.stand();
            return;
        }

        if (pStateEnt.reachTarget())
        {
            if (pStateEnt.needLockTarget())
            {
                if (pStateEnt.getMyLockedTarget() != null)
                {
                    pStateEnt.transform.LookAt(pStateEnt.getMyLockedTarget().transform.position);
                }
            }

            // With ready skills the hero attacks; otherwise it waits in Stay.
            if (pStateEnt.skillManager.isReady)
            {
                pStateEnt.stateManager.changeState(HeroStateType.Attack);
            }
            else
            {
                pStateEnt.stateManager.changeState(HeroStateType.Stay);
            }
        }
        else
        {
            Hero target = pStateEnt.getMyNearest();

            // No target: stand in place and stay in Move.
            if (target == null)
            {
                pStateEnt.actionManager.stand();
                return;
            }

            pStateEnt.actionManager.walk();

            if (pStateEnt.property.attackDistanceType == 0)
            {
                // Example: with attackDistance 2, a target 1.8 away is locked and the state
                // changes on this call; at 2.5 the hero keeps walking.
                if (Vector3.Distance(pStateEnt.transform.position, target.transform.position) <= pStateEnt.property.attackDistance)
                {
                    pStateEnt.setMyLockedTarget(target);

                    if (pStateEnt.skillManager.isReady)
                    {
                        pStateEnt.stateManager.changeState(HeroStateType.Attack);
                    }
                    else
                    {
                        pStateEnt.stateManager.changeState(HeroStateType.Stay);
                    }
                    return;
                }
                else
                {
                    // Out of range with no lock, any old lock is released and lockTarget picks a
                    // new one.
                    if (pStateEnt.getMyLockedTarget() == null)
                    {
                        pStateEnt.unlockTarget();
                        pStateEnt.lockTarget();
                    }
                }
            }

            Vector3 destPosition = target.transform.position;

            // Heroes that need a lock head for getTargetOffset, used as an absolute position
            // rather than the target's own position.
            if (pStateEnt.needLockTarget())
            {
                Vector3 offset = pStateEnt.getTargetOffset();
                destPosition = offset;
            }
            else
            {
                // Right after Wait, a hero with attackDistanceType 0 may step one unit along world
                // front or back instead of heading straight at the target. This applies when
                // isMoreNearGroup is false for its group. A compareOnVector result of 0 or more
                // picks front, and a negative result picks back.
                if (pStateEnt.stateManager.preStateType == HeroStateType.Wait && pStateEnt.property.attackDistanceType == 0)
                {
                    if (!Singleton<HeroManager>.Instance.isMoreNearGroup(pStateEnt.trueGroup))
                    {
                        float dis = UsefulMath.compareOnVector(target.transform.position, pStateEnt.transform.position, Singleton<GameStateManager>.Instance.getWorldFront());
                        destPosition = pStateEnt.transform.position + (dis >= 0f ? Singleton<GameStateManager>.Instance.getWorldFront() : -Singleton<GameStateManager>.Instance.getWorldFront());
                    }
                }
            }

            // Flattened to y = 0, so LookAt and the step stay horizontal for heroes at ground
            // height.
            destPosition.y = 0;
            pStateEnt.transform.LookAt(destPosition);
            pStateEnt.transform.Translate((destPosition - pStateEnt.transform.position).normalized * pStateEnt.property.speed * pStateEnt.timeManager.timeDelta(), Space.World);
        }
    }

    public override void exitState(Hero pStateEnt)
    {

    }
}

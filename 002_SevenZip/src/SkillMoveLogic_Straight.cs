/*
 * Dashes the caster a fixed distance toward the centre of the opposing group, then plays one
 * follow-up action and either repeats or ends the skill. activeLogic starts the chain startMove →
 * startAct → finish. Each step is scheduled on this GameObject by TimedDelayCall after the
 * previous step's duration, and repealLogic cancels both pending calls and the move.
 */
using UnityEngine;

public class SkillMoveLogic_Straight : SkillMoveLogic
{
    public override void activeLogic(EventWithNoArgs pMainActiveLogic)
    {
        base.activeLogic(pMainActiveLogic);
        startMove();
    }
    
    public override void repealLogic()
    {
        TimedDelayCall.stopCalling(gameObject, startAct);
        TimedDelayCall.stopCalling(gameObject, finish);
        
        master.actionManager.cancelMove();
    }

    private void startMove()
    {
        // needLoop is cleared before mainActiveLogic fires at the start of each dash, so finish
        // loops only if needLoop is set again during the cycle.
        needLoop = false;
        mainActiveLogic();
        
        // Example: caster at the origin with the group centre at (4,0,3) gives direction
        // (0.8,0,0.6), and a moveDistance of 5 puts movePosition at (4,0,3).
        Vector3 pTargetDir = (Singleton<HeroManager>.Instance.getCenterOfGroup(skillMaster.getOppositeGroup()) - master.transform.position).normalized;
        movePosition = master.transform.position + pTargetDir * skillMaster.attribute.moveDistance;
        
        float pMoveTime = master.actionManager.moveWithAnimation(movePosition, skillMaster.attribute.animation_Move
                                                               , skillMaster.attribute.moveSpeed);
        TimedDelayCall.startCalling(gameObject, pMoveTime, startAct);
    }
    
    private void startAct()
    {
        float pActionTime = 0.0f;
        ActionAfterMove pAction = getNextAction();
        if (pAction != null)
        {
            if (!string.IsNullOrEmpty(pAction.actionName))
            {
                pActionTime = master.actionManager.playOnce(pAction.actionName, false);
            }
            if (pAction.actionEffect != null)
            {
                GameObject pNewEffect = GameObject.Instantiate(pAction.actionEffect) as GameObject;
                Singleton<SkillManager>.Instance.addControlledObject(pNewEffect, false);
                pNewEffect.transform.parent = master.transform;
                pNewEffect.transform.localPosition = Vector3.zero;
                pNewEffect.transform.localRotation = Quaternion.identity;
            }
        }
        
        // pActionTime stays 0 when there is no action or no action name, so finish is scheduled
        // with no delay.
        TimedDelayCall.startCalling(gameObject, pActionTime, finish);
    }

    private void finish()
    {
        if (needLoop)
        {
            startMove();
        }
        else
        {
            skillMaster.finish();
        }
    }
}

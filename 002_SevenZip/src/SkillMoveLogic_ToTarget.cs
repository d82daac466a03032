/*
 * Moves the caster to a point castingDistance short of the skill's chosen target, then fires
 * mainActiveLogic and plays one follow-up action. The steps are chained by TimedDelayCall on this
 * GameObject, and finish repeats the approach while needLoop is set, re-reading the target each
 * time.
 */
using UnityEngine;

public class SkillMoveLogic_ToTarget : SkillMoveLogic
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
        moveTarget = skillMaster.choosedTarget;
        // With no target the hero is switched to the Stop state and nothing is scheduled, so
        // skillMaster.finish is not called on this path.
        if (moveTarget == null)
        {
            skillMaster.master.stateManager.changeState(HeroStateType.Stop);
            return;
        }
        
        // The point lies on the line from the target toward the caster. Example: target at
        // (0,0,0), caster at (10,0,0) and castingDistance 3 give (3,0,0). If both positions
        // coincide, the normalized offset is zero and the point is the target itself.
        movePosition = moveTarget.transform.position + (master.transform.position - moveTarget.transform.position).normalized * skillMaster.attribute.castingDistance;
        // The destination always gets a y of 0, whatever the heights of the target and caster.
        movePosition.y = 0.0f;
        
        float pMoveTime = master.actionManager.moveWithAnimation(movePosition, skillMaster.attribute.animation_Move
                                                               , skillMaster.attribute.moveSpeed);
        TimedDelayCall.startCalling(gameObject, pMoveTime, startAct);
    }
    
    private void startAct()
    {
        needLoop = false;
        mainActiveLogic();
        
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
        
        // When no action plays, pActionTime is 0 and finish follows immediately.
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

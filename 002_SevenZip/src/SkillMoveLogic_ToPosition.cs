/*
 * Moves the caster moveDistance along its group's forward direction, and only on arrival fires
 * mainActiveLogic and plays one follow-up action with an optional attached effect. The chain
 * startMove → startAct → finish runs through TimedDelayCall on this GameObject, with each step
 * delayed by the previous step's duration. repealLogic cancels both pending calls and the move.
 */
using UnityEngine;

public class SkillMoveLogic_ToPosition : SkillMoveLogic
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
        movePosition = master.transform.position
            + Singleton<HeroManager>.Instance.getHeroForwardOfGroup(master.trueGroup) * skillMaster.attribute.moveDistance;
        
        float pMoveTime = master.actionManager.moveWithAnimation(movePosition, skillMaster.attribute.animation_Move
                                                               , skillMaster.attribute.moveSpeed);
        TimedDelayCall.startCalling(gameObject, pMoveTime, startAct);
    }
    
    private void startAct()
    {
        // Here needLoop is cleared and the main logic fired after the move, so a loop repeats the
        // whole move-then-act cycle only if needLoop is set again before finish.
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
                // The effect is registered with SkillManager and parented to the caster at local
                // origin with identity rotation, so it moves with the caster.
                GameObject pNewEffect = GameObject.Instantiate(pAction.actionEffect) as GameObject;
                Singleton<SkillManager>.Instance.addControlledObject(pNewEffect, false);
                pNewEffect.transform.parent = master.transform;
                pNewEffect.transform.localPosition = Vector3.zero;
                pNewEffect.transform.localRotation = Quaternion.identity;
            }
        }
        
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

/*
 * Moves the caster moveDistance along its group's forward direction, then snaps it back to
 * originalPosition and the group's hero rotation before ending the skill, unless needLoop asks for
 * another pass. There is no follow-up action, and finish runs 0.1 s after the move time.
 */
using UnityEngine;

public class SkillMoveLogic_StraightReturn : SkillMoveLogic
{
    public override void activeLogic(EventWithNoArgs pMainActiveLogic)
    {
        base.activeLogic(pMainActiveLogic);
        startMove();
    }
    
    public override void repealLogic()
    {
        TimedDelayCall.stopCalling(gameObject, finish);
        
        master.actionManager.cancelMove();
        
        // Cancelling also restores position and rotation, so an interrupted skill leaves the
        // caster where a normal finish would.
        master.transform.position = originalPosition;
        master.transform.localRotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(master.trueGroup);
    }

    private void startMove()
    {
        needLoop = false;
        mainActiveLogic();
        
        movePosition = master.transform.position
            + Singleton<HeroManager>.Instance.getHeroForwardOfGroup(master.trueGroup) * skillMaster.attribute.moveDistance;
        
        float pMoveTime = master.actionManager.moveWithAnimation(movePosition, skillMaster.attribute.animation_Move
                                                               , skillMaster.attribute.moveSpeed);
        TimedDelayCall.startCalling(gameObject, pMoveTime + 0.1f, finish);
    }

    private void finish()
    {
        if (needLoop)
        {
            startMove();
        }
        else
        {
            master.transform.position = originalPosition;
            master.transform.localRotation = Singleton<HeroManager>.Instance.getHeroRotationOfGroup(master.trueGroup);
            skillMaster.finish();
        }
    }
}

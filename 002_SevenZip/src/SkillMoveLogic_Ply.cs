/*
 * Moves the hero moveDistance toward the enemy group's centre, fires the skill at the start, and
 * moves back. It then repeats if loopLogic was called meanwhile, or restores position and rotation
 * and finishes the skill. repealLogic stops the pending timers and snaps the hero back.
 */
using UnityEngine;

/// <summary>
/// 发生一次换位 然后完成回到原点
/// 用于子弹无法满足需求的技能
/// </summary>
public class SkillMoveLogic_Ply : SkillMoveLogic 
{
    //按设计启动逻辑 由子类实现移动角色
    public override void activeLogic(EventWithNoArgs pMainActiveLogic)
    {
        base.activeLogic(pMainActiveLogic);

        startMove();
    }

    public override void repealLogic()
    {
        // Both scheduled steps are cancelled so that no return or finish runs after interruption.
        TimedDelayCall.stopCalling(gameObject, startReturn);
        TimedDelayCall.stopCalling(gameObject, finish);

        //取消动画播放
        master.actionManager.cancelMove();

        //回归原点
        master.transform.position = originalPosition;
        // Facing is reset from the hero's true group.
        master.transform.localRotation = HeroManager.Instance.getHeroRotationOfGroup(master.trueGroup);
    }

    private void startMove()
    {
        // Cleared on every pass, so another loop needs a new loopLogic call during this pass.
        needLoop = false;
        mainActiveLogic();

        //启动移动逻辑
        Vector3 normal = (HeroManager.Instance.getCenterOfGroup(skillMaster.getOppositeGroup()) - master.transform.position).normalized;
        movePosition = master.transform.position + normal * (skillMaster.attribute.moveDistance);
        // The move returns its duration; the return starts 0.1 after it.
        float waitTime = master.actionManager.moveWithAnimation(movePosition, skillMaster.attribute.animation_Move, skillMaster.attribute.moveSpeed);

        //马上要结束的时候才启动返回命令
        TimedDelayCall.startCalling(gameObject, waitTime + 0.1f, startReturn);
    }

    private void startReturn()
    {
        //移动回来
        float waitTime = master.actionManager.moveWithAnimation(originalPosition, skillMaster.attribute.animation_Move, skillMaster.attribute.moveSpeed);
        TimedDelayCall.startCalling(gameObject, waitTime, finish);
    }

    /// <summary>
    /// Once back, either starts another pass or restores the pose and ends the skill.
    /// </summary>
    private void finish()
    {
        if (needLoop)
        {
            startMove();
        }
        else
        {
            master.transform.position = originalPosition;
            master.transform.localRotation = HeroManager.Instance.getHeroRotationOfGroup(master.trueGroup);
            skillMaster.finish();
        }
    }
}

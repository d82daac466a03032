/*
 * Fires the skill at once without moving, then starts the persistent animation looping for
 * persistent skills that name one.
 */
using UnityEngine;

/// <summary>
/// 不发生位移的技能
/// </summary>
public class SkillMoveLogic_None : SkillMoveLogic 
{
    //按设计启动逻辑 由子类实现移动角色
    public override void activeLogic(EventWithNoArgs pMainActiveLogic)
    {
        base.activeLogic(pMainActiveLogic);
        mainActiveLogic();

        //播放循环动画
        if (skillMaster.attribute.isPersistent && !string.IsNullOrEmpty(skillMaster.attribute.animation_Persistent))
        {
            master.actionManager.playLoop(skillMaster.attribute.animation_Persistent);
        }
    }
}

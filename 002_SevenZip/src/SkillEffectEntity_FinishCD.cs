/*
 * Ends the cooldown of the skill identified by effectValue on the target.
 */
using UnityEngine;

/// <summary>
/// 移除技能释放的CD
/// </summary>
public class SkillEffectEntity_FinishCD : SkillEffectEntity 
{
    protected override void activeLogic()
    {
        base.activeLogic();

        master.skillManager.finishSkillCD(effect.effectValue);
    }
}

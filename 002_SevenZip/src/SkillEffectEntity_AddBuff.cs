/*
 * Adds the buff identified by effectValue to the target, passing the skill and the effect
 * metadata.
 */
using UnityEngine;

/// <summary>
/// 对目标添加 debuff 状态
/// </summary>
public class SkillEffectEntity_AddBuff : SkillEffectEntity 
{
    protected override void activeLogic()
    {
        base.activeLogic();

        master.buffManager.addABuff(effect.effectValue, attackSkill, effect);
    }
}

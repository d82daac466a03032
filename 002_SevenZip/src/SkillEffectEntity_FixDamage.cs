/*
 * Computes fixed damage from effectValue, the factor and the relative value of the target or
 * caster. It lets ConsumeDamage buffs adjust it, subtracts HP only while it is still positive, and
 * records its absolute value.
 */
using UnityEngine;

/// <summary>
/// 对目标造成固定伤害
/// </summary>
public class SkillEffectEntity_FixDamage : SkillEffectEntity 
{
    protected override void activeLogic()
    {
        base.activeLogic();

        float value = getRelativeValue(master, effect.relativeAttributeID);
        if (effect.effectSource == SkillEffectSource.attacker)
        {
            value = getRelativeValue(attackerHero, effect.relativeAttributeID);
        }
        float hitDamage = Formulas.calculateSkillDamage(effect.effectValue, effect.relativeAttributeFactor, value, false);

        //debuff效果
        hitDamage = master.buffManager.consumeBuff(hitDamage, BuffConsumeType.ConsumeDamage);

        if (hitDamage > 0)
        {
            master.changeHP(-hitDamage, true);
        }

        // Runs even when buffs reduced the damage to zero or below, recording the absolute value.
        recordFixDamage(Mathf.Abs(hitDamage));
    }
}

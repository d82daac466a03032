/*
 * Changes the target's MP by the skill-damage formula over effectValue, the attribute factor and a
 * relative value taken from the target, or from the caster when effectSource is attacker.
 */
using UnityEngine;

public class SkillEffectEntity_AffectMP : SkillEffectEntity 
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
        master.changeMP(hitDamage, true);
    }
}

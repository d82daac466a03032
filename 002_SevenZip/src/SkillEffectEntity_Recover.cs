/*
 * Heals the target from effectValue, the factor and a raw attribute of the target or caster,
 * scaled by the caster's MagicalAttack and Cure.
 */
using UnityEngine;

public class SkillEffectEntity_Recover : SkillEffectEntity 
{
    protected override void activeLogic()
    {
        base.activeLogic();
        
        // Reads the raw property, so LoseHp and LoseMp are not scaled as getRelativeValue does.
        float value = master.property.getProperty(effect.relativeAttributeID);
        if (effect.effectSource == SkillEffectSource.attacker)
        {
            value = attackerHero.property.getProperty(effect.relativeAttributeID);
        }
        float cureValue = Formulas.calculateCureValue(effect.effectValue, effect.relativeAttributeFactor, value, attackerHero.property.getProperty(HeroAttributeType.MagicalAttack), attackerHero.property.getProperty(HeroAttributeType.Cure));

        master.changeHP(cureValue,true);
    }
}

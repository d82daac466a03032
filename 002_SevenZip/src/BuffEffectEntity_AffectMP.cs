/*
 * Changes the hero's MP by a skill-formula amount. The amount is based on the hero's related
 * attribute, or the attacker's when the source is the attacker. Nothing happens without an
 * attacking hero.
 */
using UnityEngine;

public class BuffEffectEntity_AffectMP : BuffEffectEntity
{
    public BuffEffectEntity_AffectMP()
        : base()
    {
    }

    protected override void activeLogic()
    {
        base.activeLogic();

        if (attackerHero == null)
        {
            return;
        }

        float tAttackerValue = getRelativeValue(master, buffEffect.relativeAttributeID);
        if (buffEffect.effectAttributeSource == BuffEffectSource.attacker)
        {
            tAttackerValue = getRelativeValue(attackerHero, buffEffect.relativeAttributeID);
        }

        float tMPValue = Formulas.calculateSkillDamage(buffEffect.effectValue, buffEffect.relativeAttributeFactor, tAttackerValue, false);
        master.changeMP(tMPValue);
    }
}

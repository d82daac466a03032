/*
 * Deals damage computed from the effect value and a related attribute, with no armor step. Absorb
 * buffs on the hero take their share first, and the rest comes off HP.
 */
using UnityEngine;

public class BuffEffectEntity_FixDamage : BuffEffectEntity
{
    public BuffEffectEntity_FixDamage()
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

        float tDamage = Formulas.calculateSkillDamage(buffEffect.effectValue, buffEffect.relativeAttributeFactor, tAttackerValue, false);
        // Only general damage-absorbing buffs apply here; what they do not absorb comes back as
        // the damage left.
        tDamage = master.buffManager.consumeBuff(tDamage, BuffConsumeType.ConsumeDamage);
        if (tDamage > 0)
        {
            master.changeHP(-tDamage);
        }
        // The recorded amount is what remains after absorption.
        recordFixDamage(Mathf.Abs(tDamage));
    }
}

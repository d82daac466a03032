/*
 * Deals physical damage from a buff. The base damage comes from the effect, then a critical roll
 * is made. The hero's physical armor reduces the damage against the attacker's armor pierce, and
 * buffs absorb part of it before HP drops. Unlike the magical version, no attack stat of the
 * attacker enters this step.
 */
using UnityEngine;

public class BuffEffectEntity_PhysicalDamage : BuffEffectEntity
{
    public BuffEffectEntity_PhysicalDamage()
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

        float tDamage = Formulas.calculateSkillDamage(buffEffect.effectValue, buffEffect.relativeAttributeFactor, tAttackerValue, true);

        // The crit formula returns a percent, which is divided by 100 to give a chance.
        bool tIsCritical = UsefulMath.guessWithChance(Formulas.calculatePhysicalCrital(attackerHero.property.getProperty(HeroAttributeType.PhysicalCrital), Formulas.calculateLevelDelta(attackerHero.property.heroLevel, master.property.heroLevel)) / 100.0f);
        float tActualDamage = Formulas.calculatePhysicalDamage(master.property.getProperty(HeroAttributeType.PhysicalArmor), attackerHero.property.getProperty(HeroAttributeType.PhysicalArmorPierce), tDamage, tIsCritical ? 1 : 0, attackerHero.property.getProperty(HeroAttributeType.CritalStrength));
        // Physical-only absorb buffs go first, and general ones take what remains.
        tActualDamage = master.buffManager.consumeBuff(tActualDamage, BuffConsumeType.ConsumePhysicalDamage);
        tActualDamage = master.buffManager.consumeBuff(tActualDamage, BuffConsumeType.ConsumeDamage);
        if (tActualDamage > 0)
        {
            // On a critical the hit shows red critical text and triggers the attacker's critical
            // skills against this hero.
            if (tIsCritical)
            {
                master.changeHP(-tActualDamage, false);
                master.jumpWords(string.Format(Localization.Get("Skill_Critical"), (int)tActualDamage), ColorType.Red);
                attackerHero.skillManager.triggerSkill(SkillTriggerType.Critical, master);
            }
            else
            {
                master.changeHP(-tActualDamage);
            }
        }
        recordPhysicalDamage(Mathf.Abs(tActualDamage));
    }
}

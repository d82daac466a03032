/*
 * Deals magical damage from a buff. The base damage comes from the effect, then a critical roll is
 * made. The hero's magical armor reduces the damage against the attacker's magical attack and
 * pierce, and buffs absorb part of it before HP drops.
 */
using UnityEngine;

public class BuffEffectEntity_MagicalDamage : BuffEffectEntity
{
    public BuffEffectEntity_MagicalDamage()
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

        // The crit formula returns a percent, so a result of 25 becomes a 0.25 chance.
        bool tIsCritical = UsefulMath.guessWithChance(Formulas.calculateMagicalCrital(attackerHero.property.getProperty(HeroAttributeType.MagicalCrital), Formulas.calculateLevelDelta(attackerHero.property.heroLevel, master.property.heroLevel)) / 100.0f);
        float tActualDamage = Formulas.calculateMagicalDamage(master.property.getProperty(HeroAttributeType.MagicalArmor), attackerHero.property.getProperty(HeroAttributeType.MagicalAttack), attackerHero.property.getProperty(HeroAttributeType.MagicalArmorPierce), tDamage, tIsCritical ? 1 : 0, attackerHero.property.getProperty(HeroAttributeType.CritalStrength));
        // Magical-only absorb buffs are used before general ones, so a general shield covers only
        // what the magical shield lets through.
        tActualDamage = master.buffManager.consumeBuff(tActualDamage, BuffConsumeType.ConsumeMagicalDamage);
        tActualDamage = master.buffManager.consumeBuff(tActualDamage, BuffConsumeType.ConsumeDamage);
        if (tActualDamage > 0)
        {
            // A critical hit shows its own red critical text and lets the attacker's
            // critical-triggered skills fire against this hero.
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
        // The recorded amount is what remains after absorption.
        recordMagicalDamage(Mathf.Abs(tActualDamage));
    }
}

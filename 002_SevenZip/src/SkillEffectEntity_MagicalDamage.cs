/*
 * Computes magical damage. It first builds a ratio from the skill formula and rolls a critical hit
 * from the caster's MagicalCrital and the level gap. The final damage comes from the target's
 * magical armor, the caster's attack and pierce, the crit flag and CritalStrength, and then passes
 * through magical and general damage buffs.
 */
using UnityEngine;

public class SkillEffectEntity_MagicalDamage : SkillEffectEntity 
{
    protected override void activeLogic()
    {
        base.activeLogic();

        float value = getRelativeValue(master, effect.relativeAttributeID);
        if (effect.effectSource == SkillEffectSource.attacker)
        {
            value = getRelativeValue(attackerHero, effect.relativeAttributeID);
        }
        //计算技能对目标造成的伤害
        float ratio = Formulas.calculateSkillDamage(effect.effectValue, effect.relativeAttributeFactor, value, true);

        //暴击等级为命中的计算概率
        bool isCritical = UsefulMath.guessWithChance(Formulas.calculateMagicalCrital(attackerHero.property.getProperty(HeroAttributeType.MagicalCrital), Formulas.calculateLevelDelta(attackerHero.property.heroLevel, master.property.heroLevel)) / 100);
        // The crit flag enters the formula as 1 or 0, together with the caster's CritalStrength.
        float hitDamage = Formulas.calculateMagicalDamage(master.property.getProperty(HeroAttributeType.MagicalArmor), attackerHero.property.getProperty(HeroAttributeType.MagicalAttack), attackerHero.property.getProperty(HeroAttributeType.MagicalArmorPierce), ratio, isCritical ? 1 : 0, attackerHero.property.getProperty(HeroAttributeType.CritalStrength));

        //debuff效果
        hitDamage = master.buffManager.consumeBuff(hitDamage, BuffConsumeType.ConsumeMagicalDamage);
        // Magical-specific buffs act first; general damage buffs get what remains.
        hitDamage = master.buffManager.consumeBuff(hitDamage, BuffConsumeType.ConsumeDamage);
        //伤害计算
        if (hitDamage > 0)
        {
            // A crit passes false to changeHP and shows its own red text with the amount, then
            // fires the caster's Critical skills against this target.
            if (isCritical)
            {
                master.changeHP(-hitDamage, false);
                master.jumpWords(string.Format(Localization.Get("Skill_Critical"), (int)hitDamage), ColorType.Red);
                attackerHero.skillManager.triggerSkill(SkillTriggerType.Critical, master);
            }
            else
            {
                master.changeHP(-hitDamage, true);
            }
        }
        // Recorded even when buffs left nothing, as an absolute value.
        recordMagicalDamage(Mathf.Abs(hitDamage));
    }
}

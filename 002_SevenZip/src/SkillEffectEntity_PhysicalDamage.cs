/*
 * Computes physical damage like the magical version, with physical crit, armor and pierce and no
 * attack stat. It then heals the caster by lifesteal worked out from the damage left after buffs.
 */
using UnityEngine;

public class SkillEffectEntity_PhysicalDamage : SkillEffectEntity 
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
        bool isCritical = UsefulMath.guessWithChance(Formulas.calculatePhysicalCrital(attackerHero.property.getProperty(HeroAttributeType.PhysicalCrital), Formulas.calculateLevelDelta(attackerHero.property.heroLevel, master.property.heroLevel)) / 100);
        // The crit flag enters as 1 or 0, together with the caster's CritalStrength.
        float hitDamage = Formulas.calculatePhysicalDamage(master.property.getProperty(HeroAttributeType.PhysicalArmor), attackerHero.property.getProperty(HeroAttributeType.PhysicalArmorPierce), ratio, isCritical ? 1 : 0, attackerHero.property.getProperty(HeroAttributeType.CritalStrength));

        //debuff效果
        hitDamage = master.buffManager.consumeBuff(hitDamage, BuffConsumeType.ConsumePhysicalDamage);
        // Physical-specific buffs act first, then general damage buffs.
        hitDamage = master.buffManager.consumeBuff(hitDamage, BuffConsumeType.ConsumeDamage);
        //伤害计算
        if (hitDamage > 0)
        {
            // A crit passes false to changeHP, shows its own red text and fires the caster's
            // Critical skills against the target.
            if (isCritical)
            {
                master.changeHP(-hitDamage, false);
                master.jumpWords(string.Format(Localization.Get("Skill_Critical"),(int)hitDamage), ColorType.Red);
                attackerHero.skillManager.triggerSkill(SkillTriggerType.Critical, master);
            }
            else
            {
                master.changeHP(-hitDamage, true);
            }
        }
        recordPhysicalDamage(Mathf.Abs(hitDamage));

        // Lifesteal uses hitDamage after buffs and the caster's Hemophagia, and it is applied even
        // when no HP was taken.
        float recoverHp = Formulas.calculateHemophagiaValue(hitDamage, attackerHero.property.getProperty(HeroAttributeType.Hemophagia));
        attackerHero.changeHP(recoverHp, false);
        // The text shows only when the heal is at least 5% of the target's max HP; e.g. 60 against
        // 1000 is 0.06, so it shows.
        if (recoverHp / master.property.maxHp >= 0.05f)
        {
            attackerHero.jumpWords(string.Format(Localization.Get("Skill_Hemophagia"), (int)recoverHp), ColorType.Green);
        }
    }
}

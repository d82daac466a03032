/*
 * Heals the hero by an amount built from the effect value, a related attribute of the hero or the
 * attacker, and the attacker's magical attack and Cure stat. It requires an attacking hero.
 */
using UnityEngine;

public class BuffEffectEntity_Recover : BuffEffectEntity
{
    public BuffEffectEntity_Recover()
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

        // Reads the raw property directly, unlike the damage effects, which go through
        // getRelativeValue.
        float tAttackerValue = master.property.getProperty(buffEffect.relativeAttributeID);
        if (buffEffect.effectAttributeSource == BuffEffectSource.attacker)
        {
            tAttackerValue = attackerHero.property.getProperty(buffEffect.relativeAttributeID);
        }

        float tCure = Formulas.calculateCureValue(buffEffect.effectValue, buffEffect.relativeAttributeFactor, tAttackerValue, attackerHero.property.getProperty(HeroAttributeType.MagicalAttack), attackerHero.property.getProperty(HeroAttributeType.Cure));
        master.changeHP(tCure);
    }
}

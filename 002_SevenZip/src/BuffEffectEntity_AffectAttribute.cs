/*
 * Temporarily raises one hero attribute and the stats derived from it. activeLogic computes the
 * boost, adds the linked derived stats through Formulas, and applies them all to the hero.
 * stopLogic subtracts the same stored amounts, so removal reverses exactly what was added even if
 * the hero's stats changed in the meantime.
 */
using System.Collections.Generic;

public class BuffEffectEntity_AffectAttribute : BuffEffectEntity
{
    /// <summary>
    /// Amount added for each attribute; null means nothing is applied at the moment.
    /// </summary>
    private Dictionary<HeroAttributeType, float> affectDic;

    public BuffEffectEntity_AffectAttribute()
        : base()
    {
    }

    protected override void activeLogic()
    {
        base.activeLogic();

        // A second activation while the boost is applied returns here, so the boost never stacks.
        if (affectDic != null)
        {
            return;
        }

        affectDic = new Dictionary<HeroAttributeType, float>();

        float tMasterValue = master.property.getProperty(buffEffect.relativeAttributeID);
        // A negative hero value counts as zero. Example: effectValue 10, hero attribute 50 and
        // factor 0.2 give 10 + 50 × 0.2 = 20.
        float tValue = buffEffect.effectValue + (tMasterValue > 0 ? tMasterValue : 0) * buffEffect.relativeAttributeFactor;
        affectDic.Add(buffEffect.relativeAttributeID, tValue);

        HeroMetadata tHeroMetadata = HeroDataStore.getDataByHeroID(master.property.heroID);

        // Derived stats combine the hero's base values from metadata with the boost amount, not
        // the hero's current stats.
        if (buffEffect.relativeAttributeID == master.property.getMainAttribute())
        {
            float pPhysicalAttack = Formulas.getPhysicalAttack(tHeroMetadata.physicalAttack, tValue);
            affectDic.Add(HeroAttributeType.PhysicalAttack, pPhysicalAttack);
        }

        if (buffEffect.relativeAttributeID == HeroAttributeType.Power)
        {
            float pMaxHp = Formulas.getMaxHp(tHeroMetadata.maxHp, tValue);
            affectDic.Add(HeroAttributeType.MaxHp, pMaxHp);

            pMaxHp = Formulas.getRecoverHp(tHeroMetadata.recoverHp, tValue);
            affectDic.Add(HeroAttributeType.RecoverHp, pMaxHp);
        }

        if (buffEffect.relativeAttributeID == HeroAttributeType.Agility)
        {
            float pPhysicalArmor = Formulas.getPhysicalArmor(tHeroMetadata.physicalDefense, tValue);
            affectDic.Add(HeroAttributeType.PhysicalArmor, pPhysicalArmor);

            pPhysicalArmor = Formulas.getAttackSpeedAddition(tHeroMetadata.attackSpeedAddition, tValue);
            affectDic.Add(HeroAttributeType.AttackSpeedAddition, pPhysicalArmor);
        }

        if (buffEffect.relativeAttributeID == HeroAttributeType.Intelligence)
        {
            float pMagicalAttack = Formulas.getMagicalAttack(tHeroMetadata.magicalAttack, tValue);
            affectDic.Add(HeroAttributeType.MagicalAttack, pMagicalAttack);

            pMagicalAttack = Formulas.getRecoverMp(tHeroMetadata.recoverMp, tValue);
            affectDic.Add(HeroAttributeType.RecoverMp, pMagicalAttack);

            // Max MP is built from level, quality and star instead of a base value from metadata.
            pMagicalAttack = Formulas.getMaxMp(master.property.heroLevel, master.property.heroQuality, master.property.heroStar, tValue);
            affectDic.Add(HeroAttributeType.MaxMp, pMagicalAttack);
        }

        foreach (HeroAttributeType t in affectDic.Keys)
        {
            master.property.changeProperty(t, affectDic[t]);
        }
    }

    protected override void stopLogic()
    {
        base.stopLogic();

        // Negating each stored amount undoes activeLogic; clearing the map lets a later activation
        // apply again.
        foreach (HeroAttributeType t in affectDic.Keys)
        {
            master.property.changeProperty(t, -affectDic[t]);
        }

        affectDic = null;
    }
}

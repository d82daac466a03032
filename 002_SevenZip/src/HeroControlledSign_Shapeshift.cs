/*
 * Swaps the hero for a newly created hero of another kind in the same group, configured from the
 * original's properties. Exit swaps back unless the hero is dead.
 */
using UnityEngine;

public class HeroControlledSign_Shapeshift : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        // Requires a non-null pSkillEffect. Its shapeshiftHeroID picks the metadata, and the model
        // comes from avatar index 0.
        int heroID = pSkillEffect.shapeshiftHeroID;
        HeroMetadata newMetadata = HeroDataStore.getDataByHeroID(heroID);
        Hero shapeHero = Singleton<HeroManager>.Instance.createHero(pMaster.myGroup, HeroDataStore.getModelIdOfAvatarIndex(newMetadata, 0));
        // Builds the config from the original's property, then overrides only the hero ID and sets
        // avatar index 0.
        HeroPropertyConfig config = HeroPropertyConfig.configFromCopy(pMaster.property);
        config.heroID = heroID;
        config.heroAvatarIndex = 0;
        shapeHero.configHero(config, false);

        // The two heroes are linked both ways and the form is flagged isShaped.
        // HeroState_LastWords uses that flag to call returnShape on the original when the form
        // dies.
        pMaster.shiftedShape = shapeHero;
        shapeHero.originalShape = pMaster;
        pMaster.shiftedShape.isShaped = true;
        pMaster.changeShape();
    }

    public override void exitSign(Hero pMaster)
    {
        // A hero already in Dead is not swapped back.
        if (pMaster.stateManager.curStateType == HeroStateType.Dead)
        {
            return;
        }
        pMaster.returnShape();
    }
}

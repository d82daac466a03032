/*
 * Swaps the hero to the freeze material while the sign lasts and back to the normal material when
 * it ends.
 */
using UnityEngine;

public class HeroControlledSign_Glacial : HeroControlledSign
{
    public HeroControlledSign_Glacial()
        : base()
    {
    }

    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.changeMat(HeroMaterialType.Freeze);
    }

    public override void exitSign(Hero pMaster)
    {
        pMaster.changeMat(HeroMaterialType.Normal);
    }
}

/*
 * Gives the hero the Rage material from enterSign until exitSign sets the Normal material back.
 */
using UnityEngine;

public class HeroControlledSign_Rage : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.changeMat(HeroMaterialType.Rage);
    }

    public override void exitSign(Hero pMaster)
    {
        pMaster.changeMat(HeroMaterialType.Normal);
    }
}

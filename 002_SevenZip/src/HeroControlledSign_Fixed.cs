/*
 * Controlled sign with empty enter and exit hooks; entering or leaving it has no effect on the
 * hero.
 */
using UnityEngine;

public class HeroControlledSign_Fixed : HeroControlledSign
{
    public HeroControlledSign_Fixed()
        : base()
    {
    }

    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        
    }

    public override void exitSign(Hero pMaster)
    {
        
    }
}

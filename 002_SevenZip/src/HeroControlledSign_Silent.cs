/*
 * Empty hooks. The Attack state checks for Silent and then uses the base skill instead of the
 * normal skill.
 */
using UnityEngine;

public class HeroControlledSign_Silent : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        
    }

    public override void exitSign(Hero pMaster)
    {
        
    }
}

/*
 * A control sign whose enter and exit hooks do nothing, so only its inherited counter changes.
 */
using UnityEngine;

public class HeroControlledSign_None : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        
    }

    public override void exitSign(Hero pMaster)
    {
        
    }
}

/*
 * A control sign with empty enter and exit hooks, so only its inherited counter changes.
 */
using UnityEngine;

public class HeroControlledSign_Slow : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        
    }

    public override void exitSign(Hero pMaster)
    {
        
    }
}

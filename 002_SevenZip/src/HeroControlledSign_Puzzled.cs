/*
 * Clears the hero's locked target both when the sign starts and when it ends, so targeting starts
 * over at both points.
 */
using UnityEngine;

public class HeroControlledSign_Puzzled : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.unlockTarget();
    }

    public override void exitSign(Hero pMaster)
    {
        pMaster.unlockTarget();
    }
}

/*
 * Pulls the hero to 2 units in front of the attacking skill's master over 0.3, after dropping its
 * locked target.
 */
using UnityEngine;

public class HeroControlledSign_Traction : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.unlockTarget();

        // Without an attack skill, only the target is unlocked and the hero stays where it is.
        if (pAttackSkill != null)
        {
            iTween.MoveTo(this.gameObject, pAttackSkill.master.transform.position + 2f * pAttackSkill.master.transform.forward, 0.3f);
        }
    }

    public override void exitSign(Hero pMaster)
    {
        
    }
}

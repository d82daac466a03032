/*
 * Puts the hero into the Stop state and halts its animation on entry. Exit does nothing, so
 * nothing here resumes the animation.
 */
using UnityEngine;

public class HeroControlledSign_Petrified : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.stateManager.changeState(HeroStateType.Stop);
        pMaster.animationCom.Stop();
    }

    public override void exitSign(Hero pMaster)
    {
    }
}

/*
 * Stops the hero and halts its current animation, leaving the model in its present pose; leaving
 * the sign does nothing.
 */
using UnityEngine;

public class HeroControlledSign_Frozen : HeroControlledSign
{
    public HeroControlledSign_Frozen()
        : base()
    {
    }

    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.stateManager.changeState(HeroStateType.Stop);
        pMaster.animationCom.Stop();
    }

    public override void exitSign(Hero pMaster)
    {

    }
}

/*
 * Scales the hero to 1.5 times its size over 0.5 seconds on entry, and back to normal size over
 * the same time on exit.
 */
using UnityEngine;

public class HeroControlledSign_Largen : HeroControlledSign
{
    public HeroControlledSign_Largen()
        : base()
    {
    }

    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        ScaleTween.scaleTo(pMaster.gameObject, 1.5f, 0.5f, pMaster.animationCom.gameObject);
    }

    public override void exitSign(Hero pMaster)
    {
        ScaleTween.scaleTo(pMaster.gameObject, 1.0f, 0.5f, pMaster.animationCom.gameObject);
    }
}

/*
 * Hides the hero by turning off its model object on entry and turning it back on at exit; the
 * hero's root object stays active.
 */
using UnityEngine;

public class HeroControlledSign_Hide : HeroControlledSign
{
    public HeroControlledSign_Hide()
        : base()
    {
    }

    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.animationCom.gameObject.SetActive(false);
    }

    public override void exitSign(Hero pMaster)
    {
        pMaster.animationCom.gameObject.SetActive(true);
    }
}

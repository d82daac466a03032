/*
 * Stops the hero while the sign is active and plays idle, unless a Frozen or Petrified sign holds
 * the pose; leaving the sign does nothing.
 */
using UnityEngine;

public class HeroControlledSign_Dizzy : HeroControlledSign
{
    public HeroControlledSign_Dizzy()
        : base()
    {
    }

    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.stateManager.changeState(HeroStateType.Stop);
        if (!pMaster.signManager.hasControlledSign(HeroControlledSignType.Frozen) && !pMaster.signManager.hasControlledSign(HeroControlledSignType.Petrified))
        {
            pMaster.actionManager.stand();
        }
    }

    public override void exitSign(Hero pMaster)
    {

    }
}

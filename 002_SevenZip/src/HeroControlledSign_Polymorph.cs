/*
 * Shrinks the hero to 0.3 scale and moves it to Stop on entry, then restores unit scale on exit.
 */
using UnityEngine;

public class HeroControlledSign_Polymorph : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.stateManager.changeState(HeroStateType.Stop);
        // The stand action is skipped while a Frozen or Petrified sign is also held.
        if (!pMaster.signManager.hasControlledSign(HeroControlledSignType.Frozen)
            && !pMaster.signManager.hasControlledSign(HeroControlledSignType.Petrified))
        {
            pMaster.actionManager.stand();
        }
        pMaster.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
    }

    public override void exitSign(Hero pMaster)
    {
        // Sets a fixed scale of 1, not whatever scale the hero had before entry.
        pMaster.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}

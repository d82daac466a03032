/*
 * Tweens this object over 0.3 seconds to a point 2 units behind the hero's position, against its
 * group's forward direction; exit does nothing.
 */
using UnityEngine;

public class HeroControlledSign_HitBack : HeroControlledSign
{
    public HeroControlledSign_HitBack()
        : base()
    {

    }

    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        iTween.MoveTo(gameObject, pMaster.transform.position - Singleton<HeroManager>.Instance.getHeroForwardOfGroup(pMaster.myGroup) * 2.0f, 0.3f);
    }

    public override void exitSign(Hero pMaster)
    {
        
    }
}

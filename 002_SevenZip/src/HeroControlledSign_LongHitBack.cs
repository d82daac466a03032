/*
 * Knocks the marked hero far back, opposite its group's forward direction. First it frees the hero
 * itself, and those heroes of the attacking group whose attackDistanceType is 0, from their locked
 * targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroControlledSign_LongHitBack : HeroControlledSign
{
    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        // Requires a non-null pAttackSkill, because its master's trueGroup selects whose in-battle
        // heroes are released.
        List<Hero> attacks = Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(pAttackSkill.master.trueGroup);
        foreach (var attack in attacks)
        {
            // Only heroes with attackDistanceType 0 drop their target; the rest keep it.
            if (attack.property.attackDistanceType == 0)
            {
                attack.unlockTarget();
            }
        }
        pMaster.unlockTarget();
        // Tweens this component's own game object over 0.6 to a point 9 units back along the group
        // forward. For example, a hero at the origin with forward (0,0,1) goes to (0,0,-9).
        iTween.MoveTo(this.gameObject, pMaster.transform.position - Singleton<HeroManager>.Instance.getHeroForwardOfGroup(pMaster.myGroup) * 9f, 0.6f);
    }

    public override void exitSign(Hero pMaster)
    {

    }
}

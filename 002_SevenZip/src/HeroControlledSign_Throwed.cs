/*
 * Throws the hero along a curved path behind it and holds it in the Stop state. Entry releases the
 * targets of attackers whose attackDistanceType is 0, and the hero's own target. It then samples a
 * four-point Bezier into 20 points and tweens this object along them for 0.8. A TimedDelayCall
 * with the same 0.8 re-enters Stop through the stored master. exitSign cancels that call and the
 * tween, and puts the hero back at height 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroControlledSign_Throwed : HeroControlledSign
{
    /// <summary>
    /// Set in enterSign so that resetState, which takes no arguments, can reach the hero.
    /// </summary>
    private Hero master;

    public override void enterSign(Hero pMaster, Skill pAttackSkill = null, SkillEffect pSkillEffect = null)
    {
        pMaster.stateManager.changeState(HeroStateType.Stop);

        // Requires a non-null pAttackSkill; its master's trueGroup selects the heroes whose
        // targets are released.
        List<Hero> attacks = Singleton<HeroManager>.Instance.getInBattleHeroesByGroup(pAttackSkill.master.trueGroup);
        foreach (var attack in attacks)
        {
            if (attack.property.attackDistanceType == 0)
            {
                attack.unlockTarget();
            }
        }
        pMaster.unlockTarget();
        
        // Stand is played only when neither Frozen nor Petrified is also held.
        if (!pMaster.signManager.hasControlledSign(HeroControlledSignType.Frozen)
            && !pMaster.signManager.hasControlledSign(HeroControlledSignType.Petrified))
        {
            pMaster.actionManager.stand();
        }

        float length = 7f;
        // Control points are the hero's position, then two points at height 4.2 (0.6 × 7), and the
        // hero's position moved 7 back along the group forward. The two middle points sit 2 units
        // back and 1 unit forward of the world vertical axis, not of the hero.
        Bezier b = new Bezier(pMaster.transform.position, new Vector3(0f, length * 0.6f, 0f) - Singleton<HeroManager>.Instance.getHeroForwardOfGroup(pMaster.myGroup) * 2f, 
            new Vector3(0f, length * 0.6f, 0f) + Singleton<HeroManager>.Instance.getHeroForwardOfGroup(pMaster.myGroup), 
            pMaster.transform.position - Singleton<HeroManager>.Instance.getHeroForwardOfGroup(pMaster.myGroup) * length);

        Vector3[] points = new Vector3[20];
        // Samples t = 0.05 through 1.0 in steps of 0.05. The start point at t = 0 is left out, and
        // points[19] is the end point.
        for (int i = 1; i <= 20; i++)
        {
            points[i - 1] = b.GetPointAtTime(0.05f * i);
        }

        // orienttopath false keeps the object's rotation, and easeOutBounce shapes the 0.8 travel
        // time.
        iTween.MoveTo(this.gameObject, iTween.Hash("path", points, "orienttopath", false,
            "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce));


        master = pMaster;

        // Uses the same 0.8 as the tween, so resetState is tied to the end of the throw.
        TimedDelayCall.startCalling(this.gameObject, 0.8f, resetState);
    }

    public override void exitSign(Hero pMaster)
    {
        TimedDelayCall.stopCalling(this.gameObject, resetState);
        iTween.Stop(this.gameObject);
        // Keeps x and z but sets y to 0, so a tween stopped mid-air does not leave the hero
        // floating.
        pMaster.transform.position = new Vector3(pMaster.transform.position.x, 0, pMaster.transform.position.z);
    }

    void resetState()
    {
        master.stateManager.changeState(HeroStateType.Stop);
    }
}

/*
 * Applies a skill's effects to the heroes it hits. A caller first arms it with activeWithTarget or
 * activeWithPosition. Either call stores the casting skill, the source position and transform, a
 * target hero or a destination point, and the spring count and gap. affectSufferTargets then reads
 * those stored fields to attach effects and to choose the heroes hit. Both activate methods start
 * a fresh empty sufferTargets list, so affectSufferTargets has to run after one of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveEntity : MonoBehaviour
{
    protected Skill skillMaster;
    protected Vector3 sourcePosition;
    protected Transform sourceTransform;

    protected Hero attackTarget;
    protected Vector3 destinationPosition;

    protected List<Hero> sufferTargets;
    protected int springCount;
    protected float springGap;

    public ActiveEntity()
    {
    }

    /// <summary>
    /// Leaves destinationPosition unchanged, so it keeps the value from any earlier activation.
    /// Only attackTarget is read later, when the skill's targetChooseType is Target.
    /// </summary>
    public virtual void activeWithTarget(Skill pMaster, Vector3 pSourcePos, Transform pSourceTrans, Hero pTarget, int pSpringCount, float pSpringGap)
    {
        skillMaster = pMaster;
        sourcePosition = pSourcePos;
        sourceTransform = pSourceTrans;
        attackTarget = pTarget;
        sufferTargets = new List<Hero>();
        springCount = pSpringCount;
        springGap = pSpringGap;
    }

    /// <summary>
    /// Leaves attackTarget unchanged. Only destinationPosition is read later, when the skill's
    /// targetChooseType is Position.
    /// </summary>
    public virtual void activeWithPosition(Skill pMaster, Vector3 pSourcePos, Transform pSourceTrans, Vector3 pPosition, int pSpringCount, float pSpringGap)
    {
        skillMaster = pMaster;
        sourcePosition = pSourcePos;
        sourceTransform = pSourceTrans;
        destinationPosition = pPosition;
        sufferTargets = new List<Hero>();
        springCount = pSpringCount;
        springGap = pSpringGap;
    }

    public void affectSufferTargets()
    {
        // Effects aimed at the attacker or at the attacker's group are attached here, whoever the
        // skill ends up hitting. Effects with any other effectTarget are skipped in this loop.
        foreach (SkillEffect item in skillMaster.attribute.effects)
        {
            if (item.effectTarget == SkillEffectTarget.attacker)
            {
                Singleton<SkillManager>.Instance.attachEffect(skillMaster.master, skillMaster, item);
                continue;
            }

            if (item.effectTarget == SkillEffectTarget.attackerGroup)
            {
                List<Hero> group = Singleton<HeroManager>.Instance.getHeroesByGroup(skillMaster.master.myGroup);

                foreach (Hero hero in group)
                {
                    Singleton<SkillManager>.Instance.attachEffect(hero, skillMaster, item);
                }
            }
        }
        // Self puts only the caster in the list. Friend and Enemy replace the list with the area
        // query result for the stored hero or point. Any other target type or choose type leaves
        // the list empty, so no hero receives addSkillEffect.
        if (skillMaster.attribute.targetType == TargetType.Self)
        {
            sufferTargets.Add(skillMaster.master);
        }
        else if (skillMaster.attribute.targetType == TargetType.Friend || skillMaster.attribute.targetType == TargetType.Enemy)
        {
            if (skillMaster.attribute.targetChooseType == TargetChooseType.Target)
            {
                sufferTargets = skillMaster.getSufferersInTargetArea(attackTarget);
            }
            else if (skillMaster.attribute.targetChooseType == TargetChooseType.Position)
            {
                sufferTargets = skillMaster.getSufferersInPositionArea(destinationPosition);
            }
        }

        // A hero listed twice receives addSkillEffect twice.
        foreach (Hero item2 in sufferTargets)
        {
            Singleton<SkillManager>.Instance.addSkillEffect(item2, skillMaster);
        }
    }
}

/*
 * Applies a skill at once, with no projectile. It applies effects to the suffer targets, plays the
 * hit sound and spawns a hit prefab at the target hero's hit point or at the destination, turned
 * relative to the caster. If that prefab has a LineEffect, the line is drawn from the source to
 * the hit point. Chaining adds a new ImmediateEntity to the same game object for the next random
 * hero within springGap, until springCount runs out.
 */
using UnityEngine;

/// <summary>
/// 瞬发类技能效果生成器 
/// 以英雄或者特定坐标为目标 启动特效 角色播放受击动画
/// </summary>
public class ImmediateEntity : ActiveEntity
{
    //以英雄为技能目标
    public override void activeWithTarget(Skill pMaster, Vector3 pSourcePos, Transform pSourceTrans, Hero pTarget, int pSpringCount, float pSpringGap)
    {
        // activeLogic reads the fields this base call receives, so it must run afterwards.
        base.activeWithTarget(pMaster, pSourcePos, pSourceTrans, pTarget, pSpringCount, pSpringGap);
        activeLogic();
    }

    //以坐标为技能目标 可以用来寻路  瞬移 或者石墙 岩浆的释放
    public override void activeWithPosition(Skill pMaster, Vector3 pSourcePos, Transform pSourceTrans, Vector3 pPosition, int pSpringCount, float pSpringGap)
    {
        base.activeWithPosition(pMaster, pSourcePos, pSourceTrans, pPosition, pSpringCount, pSpringGap);
        activeLogic();
    }

    ///=================================================
    /// logic
    ///=================================================

    private void activeLogic()
    {
        // With nothing in flight, activation is just the hit.
        hitTarget();
    }

    private void hitTarget()
    {
        // Returns silently if the casting hero no longer exists.
        if (skillMaster.master == null)
        {
            return;
        }

        // Runs before the target check, so a vanished Target-type hero still gets
        // affectSufferTargets but no visuals and no chaining.
        affectSufferTargets();

        // Stays Vector3.zero for any target choose type other than Target or Position.
        Vector3 correctPosition = Vector3.zero;
        if (skillMaster.attribute.targetChooseType == TargetChooseType.Target)
        {
            if (attackTarget != null)
            {
                correctPosition = attackTarget.getHitTransByNumber(skillMaster.attribute.hitTransNumber).position;
            }
            else
            {
                return;
            }
        }
        else if (skillMaster.attribute.targetChooseType == TargetChooseType.Position)
        {
            correctPosition = destinationPosition;
        }

        SoundManager.Instance.playOnce(skillMaster.attribute.hitSound);
        if (skillMaster.attribute.hitPrefab != null)
        {
            // The hit prefab is spawned at the hit point, registered with SkillManager and placed
            // under the skill's parent.
            GameObject hit = Instantiate(skillMaster.attribute.hitPrefab, correctPosition, Quaternion.identity) as GameObject;
            SkillManager.Instance.addControlledObject(hit, false);
            hit.transform.parent = skillMaster.transform.parent;

            //相对我方朝向 转向
            if (GameStateManager.Instance.compareOnWorld(correctPosition, skillMaster.master.transform.position) > 0)
            {
                hit.transform.localRotation = GameStateManager.Instance.getWorldPositiveQuaternion();
            }
            else if (GameStateManager.Instance.compareOnWorld(correctPosition, skillMaster.master.transform.position) < 0)
            {
                hit.transform.localRotation = GameStateManager.Instance.getWorldNegativeQuaternion();
            }
            else if (GameStateManager.Instance.compareOnWorld(correctPosition, skillMaster.master.transform.position) == 0)
            {
                hit.transform.localRotation = Vector3.Dot(skillMaster.master.getMyStraightFront(), GameStateManager.Instance.getWorldFront()) > 0 ? GameStateManager.Instance.getWorldPositiveQuaternion() : GameStateManager.Instance.getWorldNegativeQuaternion();
            }

            // Only hit prefabs that carry a LineEffect get a line, such as a beam from caster to
            // target.
            LineEffect line = hit.GetComponent<LineEffect>();
            if (line != null)
            {
                Vector3 trueSource = Vector3.zero;
                // A live source transform wins; chained links pass a null transform, so their line
                // starts at the previous hit point.
                if (sourceTransform == null)
                {
                    trueSource = sourcePosition;
                }
                else
                {
                    trueSource = sourceTransform.position;
                }

                line.setPoints(trueSource,correctPosition);
            }
        }

        //连锁状态
        spring(correctPosition);
    }

    /// <summary>
    /// Each hit uses one count: springCount 2 gives this hit plus one chained hit, because 2→1
    /// chains and 1→0 stops.
    /// </summary>
    private void spring(Vector3 pNewPos)
    {
        springCount--;
        if (springCount > 0)
        {
            // Each link is a separate component on the same game object, with its own fields.
            ActiveEntity newEffect = base.gameObject.AddComponent<ImmediateEntity>();
            if (skillMaster.attribute.targetChooseType == TargetChooseType.Target)
            {
                // Unlike the bullet version there is no null check on attackTarget here; the
                // Target branch assumes it is still set.
                // The positions the skill marked (targets already hit) are skipped, as in the bullet
                // version.
                Hero nextHero = HeroManager.Instance.getHeroByAreaRandom(skillMaster.getTargetGroup(),
                    attackTarget.property.heroPositionID, attackTarget.transform.position, springGap, skillMaster.getMarks());

                // The chain stops when no eligible hero is within springGap.
                if (nextHero == null)
                {
                    return;
                }

                // Marked before the next link starts, so later links skip it too.
                skillMaster.markPositionID(nextHero.property.heroPositionID);
                // The next link starts at this hit point with no source transform, carrying the
                // decremented count.
                newEffect.activeWithTarget(skillMaster,pNewPos, null,nextHero,springCount,springGap);
            }
        }
    }
}

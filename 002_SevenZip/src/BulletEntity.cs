/*
 * Drives a skill that may fire a bullet. If the skill has a bullet prefab, activeLogic spawns a
 * Tracer at the source and aims it at the target hero's hit point or at the destination. It then
 * either waits for the tracer's finish event (BulletCollision) or applies the hit at once.
 * hitTarget applies affectSufferTargets, plays the hit sound and spawns a hit prefab turned
 * relative to the caster. spring then chains to another hero by adding a fresh BulletEntity with
 * one fewer remaining hits. All steps share the inherited skillMaster, attackTarget, source,
 * destination and spring fields.
 */
using UnityEngine;

/// <summary>
/// 子弹技能效果生成器 
/// 负责控制子弹的产生和移动  等 命中后 再调用其他生成器
/// </summary>
public class BulletEntity : ActiveEntity
{
    //追踪弹
    private Tracer tracer;

    ///======================================
    /// public
    ///======================================

    //以英雄为技能目标
    public override void activeWithTarget(Skill pMaster, Vector3 pSourcePos, Transform pSourceTrans, Hero pTarget,int pSpringCount,float pSpringGap)
    {
        // activeLogic reads skillMaster, attackTarget, the source fields and springCount, so the
        // base call that receives these arguments has to come first.
        base.activeWithTarget(pMaster, pSourcePos, pSourceTrans, pTarget,pSpringCount,pSpringGap);
        activeLogic();
    }

    //以坐标为技能目标 可以用来寻路  瞬移 或者石墙 岩浆的释放
    public override void activeWithPosition(Skill pMaster, Vector3 pSourcePos, Transform pSourceTrans, Vector3 pPosition, int pSpringCount, float pSpringGap)
    {
        // Same order as the hero-target path; activeLogic uses destinationPosition in the Position
        // branch.
        base.activeWithPosition(pMaster, pSourcePos, pSourceTrans, pPosition, pSpringCount, pSpringGap);
        activeLogic();
    }

    ///=====================================
    /// logic
    ///=====================================
    private void activeLogic()
    {
        // Without a bullet prefab nothing flies, and the hit is applied straight away as for an
        // immediate skill.
        if (skillMaster.attribute.bulletPrefab != null)
        {
            //如果有子弹的预制体 就产生子弹 子弹朝向目标 在命中后 产生命中效果
            tracer = (Instantiate(skillMaster.attribute.bulletPrefab) as GameObject).GetComponent<Tracer>();
            // Registers the bullet with SkillManager and passes the tracer's own isBezier flag.
            SkillManager.Instance.addControlledObject(tracer.gameObject,tracer.isBezier);
            // The bullet becomes a sibling of the skill object, under the skill's parent.
            tracer.transform.parent = skillMaster.transform.parent;

            // A live source transform wins over the stored position; chained links pass a null
            // transform, so they start from the previous hit point.
            if (sourceTransform == null)
            {
                tracer.transform.position = sourcePosition;
            }
            else
            {
                tracer.transform.position = sourceTransform.position;
            }

            //按照方向位置 或者 方向英雄分类讨论
            if (skillMaster.attribute.targetChooseType == TargetChooseType.Target)
            {
                // If the target hero is gone, nothing is traced; hitTarget runs now and the early
                // return keeps the finish handler from being attached.
                if (attackTarget != null)
                {
                    //通过技能参数获取目标受击点
                    tracer.transform.LookAt(attackTarget.transform.position);
                    // The bullet follows the hit transform chosen by hitTransNumber at
                    // bulletSpeed.
                    tracer.startTracing(attackTarget.getHitTransByNumber(skillMaster.attribute.hitTransNumber), skillMaster.attribute.bulletSpeed);
                }
                else
                {
                    hitTarget();
                    return;
                }
            }
            else if (skillMaster.attribute.targetChooseType == TargetChooseType.Position)
            {
                // Adds the bullet's current height to the destination; e.g. destination (5,0,3)
                // with the bullet at y 1.2 gives (5,1.2,3), a level flight.
                Vector3 correctPosition = destinationPosition + new Vector3(0, tracer.transform.position.y, 0);
                tracer.transform.LookAt(correctPosition);
                tracer.startTracing(correctPosition, skillMaster.attribute.bulletSpeed);
            }

            //如果是 bulletCollision 那么飞行结束后才启动hitTarget
            if (skillMaster.attribute.activeType == SkillActiveType.BulletCollision)
            {
                // The hit waits for the flight to end; for other active types the hit lands at
                // once and the bullet is only visual.
                tracer.finishTracingEvent += hitTarget;
            }
            else
            {
                hitTarget();
            }
        }
        else
        {
            hitTarget();
        }
    }

    /// <summary>
    /// Applies the hit: effects on the suffer targets first, then sound, hit prefab and chaining.
    /// Does nothing if the casting hero is gone.
    /// </summary>
    private void hitTarget()
    {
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

        // The hit sound plays whether or not there is a hit prefab.
        SoundManager.Instance.playOnce(skillMaster.attribute.hitSound);
        if (skillMaster.attribute.hitPrefab != null)
        {
            // The hit prefab spawns at the hit point with no rotation, is registered with
            // SkillManager and parented like the bullet, and is then turned below.
            GameObject hit = Instantiate(skillMaster.attribute.hitPrefab, correctPosition, Quaternion.identity) as GameObject;
            SkillManager.Instance.addControlledObject(hit,false);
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
        }

        //连锁状态
        spring(correctPosition);
    }

    /// <summary>
    /// Each hit uses one count, so springCount 3 gives three hits in all: 3→2 chains, 2→1 chains,
    /// 1→0 stops.
    /// </summary>
    private void spring(Vector3 pNewPos)
    {
        springCount--;
        if (springCount > 0)
        {
            // Each link is a new component on the same game object, so it keeps its own skill,
            // target and count fields.
            ActiveEntity newEffect = base.gameObject.AddComponent<BulletEntity>();
            if (skillMaster != null && attackTarget != null && skillMaster.attribute.targetChooseType == TargetChooseType.Target)
            {
                // Picks a random hero of the target group within springGap of the current target,
                // excluding the current target's position ID and the positions the skill marked.
                Hero nextHero = HeroManager.Instance.getHeroByAreaRandom(skillMaster.getTargetGroup(),
                    attackTarget.property.heroPositionID, attackTarget.transform.position, springGap, skillMaster.getMarks());

                // The chain ends when no eligible hero lies within springGap.
                if (nextHero == null)
                {
                    return;
                }

                // Marked before the new link starts, so every later link already skips this hero.
                skillMaster.markPositionID(nextHero.property.heroPositionID);
                // The next bullet starts from this hit point (pNewPos) with no source transform
                // and carries the decremented count and the same gap.
                newEffect.activeWithTarget(skillMaster,pNewPos, null,nextHero,springCount,springGap);
            }
        }
    }
}

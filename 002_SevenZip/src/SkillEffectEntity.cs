/*
 * Base for one-shot effect components. activeEffect stores the target, skill, caster and metadata,
 * rejects dead targets, and runs delayActive now or after effect.delay. delayActive shows jump
 * text and the effect prefab and may break the target. It then runs the subclass activeLogic,
 * fires hit-by skills, credits kills and raises finishEvent. Finally it destroys the component.
 * Subclasses only override activeLogic and use getRelativeValue and the record helpers, which
 * credit the caster.
 */
using UnityEngine;

/// <summary>
/// 技能效果实体的基类
/// 技能效果实体 负责生成 af_ 文件夹里的技能效果
/// 技能效果本身 包括 特效  伤害  debuff 等等
/// </summary>
public class SkillEffectEntity : MonoBehaviour 
{
    //释放者
    protected Hero master;

    //攻击技能
    protected Skill attackSkill;
    /// <summary>
    /// Copied from pSkill.master in activeEffect; the stat-recording helpers write to this hero.
    /// </summary>
    protected Hero attackerHero;    //技能的释放者 方便取得技能释放者的数值 类似于吸血等属性

    //效果元数据
    protected SkillEffect effect;

    //完整一个效果的启动后 的事情
    public EventWithNoArgs finishEvent;

    /// <summary>
    /// 启动效果
    /// </summary>
    /// <param name="pMaster">技能生效目标</param>
    /// <param name="pSkill">产生生效的技能</param>
    /// <param name="pEffect">效果元数据</param>
    public void activeEffect(Hero pMaster,Skill pSkill, SkillEffect pEffect)
    {
        master = pMaster;
        attackSkill = pSkill;
        attackerHero = pSkill.master;
        effect = pEffect;

        //已经死亡的英雄无法被添加效果 除非是重生类的
        if (effect.type != SkillEffectType.Rebirth && 
            effect.type != SkillEffectType.Summon && 
            master.stateManager.curStateType == HeroStateType.Dead)
        {
            // Removes only this component; finishEvent is not raised on this path.
            Destroy(this);
            return;
        }

        //效果具有一定的延迟时间
        if (effect.delay < 0.03f)
        {
            // Delays under 0.03 are treated as none and run in the same call; e.g. 0.02 runs now,
            // while 0.5 goes through TimedDelayCall.
            delayActive();
        }
        else
        {
            TimedDelayCall.startCalling(gameObject, effect.delay, delayActive);
        }
    }

    private void delayActive()
    {
        // Checked again at delivery time because the target may have died during the delay.
        // Rebirth and Summon skip the check, and a failed check still raises finishEvent and
        // destroys the component.
        if (effect.type == SkillEffectType.Rebirth ||
            effect.type == SkillEffectType.Summon ||
            (master.property.hp > 0 && attackerHero != null))
        {
            //必须要先显示跳字 因为可能因为死亡跳字就没了
            if (!string.IsNullOrEmpty(effect.effectJumpText))
            {
                master.jumpWords(effect.effectJumpText, effect.effectTextColorType);
            }

            //显示特效
            if (effect.type != SkillEffectType.Summon && effect.effectPrefab != null)
            {
                // Summon effects skip this because SkillEffectEntity_Summon plays the prefab at
                // each spawn point.
                GameObject effectInstance = Instantiate(effect.effectPrefab) as GameObject;
                SkillManager.Instance.addControlledObject(effectInstance,false);
                effectInstance.transform.parent = master.transform;
                effectInstance.transform.position = master.getHitTransByNumber(effect.hitTransNumber).position;
                effectInstance.transform.localRotation = Quaternion.identity;
            }

            //受击或者被击中等状态
            if (!master.signManager.hasImmunitySign(HeroImmunitySignType.BreakImmunity) &&
                UsefulMath.guessWithChance(effect.breakChance / 100) &&
                master.stateManager.curStateType != HeroStateType.Stop)
            {
                //会触发受击或击中状态
                master.stateManager.changeState(HeroStateType.Break);
            }

            // Runs before the hit triggers and the kill check, so these see the HP left after the
            // subclass applied its change.
            activeLogic();

            //在这里面触发 hitsideXXX 技能
            //只有不同组的英雄才能触发被击技能
            if (attackerHero.myGroup != master.myGroup)
            {
                // HitByAll fires for every cross-group hit; physical or magical skills also fire
                // their own type of trigger.
                master.skillManager.triggerSkill(SkillTriggerType.HitByAll, attackerHero);
                if (attackSkill.attribute.skillType == SkillType.PhysicalDamage)
                {
                    master.skillManager.triggerSkill(SkillTriggerType.HitByPhysical, attackerHero);
                }
                else if (attackSkill.attribute.skillType == SkillType.MagicalDamage)
                {
                    master.skillManager.triggerSkill(SkillTriggerType.HitByMagical, attackerHero);
                }
            }

            // Rebirth is left out so that reviving never counts as a kill.
            if (effect.type != SkillEffectType.Rebirth)
            {
                //对于击杀事件的触发
                if (master.property.hp <= 0 && master.hasKiller == false)
                {
                    // hasKiller makes only the first lethal effect on a hero give kill rewards.
                    master.hasKiller = true;
                    attackerHero.skillManager.triggerSkill(SkillTriggerType.Kill, null);
                    float recoverMp = Formulas.calculateKillRecoverMp(attackerHero.property.maxMp);
                    attackerHero.changeMP(recoverMp, false);
                    attackerHero.jumpWords(string.Format(Localization.Get("KillAddMp"), (int)recoverMp), ColorType.Blue);

                    // Summoned heroes give the MP reward but are not added to the kill count.
                    if (master.isSummoned == false)
                    {
                        int killedPositionID = master.property.heroPositionID;

                        //如果目标当前是变身状态 计算的击杀者则是 原始形态
                        if (master.isShaped && master.originalShape != null)
                        {
                            // A shapeshifted hero counts as its original form's position ID.
                            killedPositionID = master.originalShape.property.heroPositionID;
                        }
                        attackerHero.property.addKillCount(killedPositionID);
                    }
                }
            }
        }

        //一个完整的技能效果生效 可能包含多个效果 特效 debuff 伤害等等 类型的统计
        if (finishEvent != null)
        {
            // Raised whether or not the effect applied, so listeners can count completions.
            finishEvent();
        }

        Destroy(this);
    }

    /// <summary>
    /// 效果逻辑 由子类实现
    /// </summary>
    protected virtual void activeLogic()
    {

    }

    //数值计算转换
    protected float getRelativeValue(Hero pHero,HeroAttributeType pAttrType)
    {
        // LoseHp and LoseMp are scaled by the matching maximum; e.g. LoseHp 0.4 with MaxHp 1000
        // gives 400. Other attributes pass through unchanged.
        float value = pHero.property.getProperty(pAttrType);
        if (pAttrType == HeroAttributeType.LoseHp)
        {
            value = value * pHero.property.getProperty(HeroAttributeType.MaxHp);
        }
        else if (pAttrType == HeroAttributeType.LoseMp)
        {
            value = value * pHero.property.getProperty(HeroAttributeType.MaxMp);
        }
        return value;
    }

    //数值统计
    protected void recordPhysicalDamage(float pDamage)
    {
        // Damage is credited to the caster's statistics, not to the target's.
        attackerHero.property.recordPhysicalDamage(pDamage);
    }
    protected void recordMagicalDamage(float pDamage)
    {
        attackerHero.property.recordMagicalDamage(pDamage);
    }
    protected void recordFixDamage(float pDamage)
    {
        attackerHero.property.recordFixDamage(pDamage);
    }
    protected void recordDamage(float pDamage)
    {
        attackerHero.property.recordDamage(pDamage);
    }
}

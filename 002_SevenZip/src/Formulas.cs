/*
 * Static combat and hero-growth formulas with no state of their own. Almost every method reads
 * tuning constants from ConstDataStore.getDefault() on each call, so results follow that shared
 * metadata. Growth values from getPowerGrow and its siblings feed getPower and the others, which
 * feed derived stats such as getMaxHp and getPhysicalArmor; getCombatValue sums weighted stats and
 * skill values into one score. The damage methods take the level delta, crit judgement and skill
 * damage produced by the earlier calculate methods. Most stat results go through
 * System.Math.Round, which rounds exact halves to even.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 包含游戏各种公式
/// </summary>
public static class Formulas
{
    /// <summary>
    /// 计算等级差
    /// </summary>
    /// <param name="pAttackerLevel"></param>
    /// <param name="pSuffererLevel"></param>
    /// <returns></returns>
    public static int calculateLevelDelta(int pAttackerLevel, int pSuffererLevel)
    {
        // Positive when the attacker is higher. It is clamped to plus or minus conMaxLvGap, so
        // with a gap limit of 5 a 12-level lead counts as 5.
        int tDelta = pAttackerLevel - pSuffererLevel;
        return Mathf.Clamp(tDelta, -ConstDataStore.getDefault().conMaxLvGap, ConstDataStore.getDefault().conMaxLvGap);
    }

    /// <summary>
    /// 计算闪避
    /// </summary>
    /// <param name="pTargetDodge">被攻击方的闪避属性</param>
    /// <param name="pLevelDelta">等级差</param>
    /// <returns></returns>
    public static float calculatePhysicalDodge(float pTargetDodge, int pLevelDelta)
    {
        // Dodge is the target's dodge stat over conEvade and drops as the attacker's level lead
        // grows, while a negative delta raises it; the result stays within 0 to conMaxEvadeRate.
        float tDodge = pTargetDodge / ConstDataStore.getDefault().conEvade - pLevelDelta * ConstDataStore.getDefault().conLvDominantEvade;
        return Mathf.Clamp(tDodge, 0, ConstDataStore.getDefault().conMaxEvadeRate);
    }

    /// <summary>
    /// 物理暴击
    /// </summary>
    /// <param name="pCrital">主角的物理暴击</param>
    /// <param name="pLevelDelta">等级差</param>
    /// <returns></returns>
    public static float calculatePhysicalCrital(float pCrital, int pLevelDelta)
    {
        // Same shape as dodge, except the level lead adds to the rate; the result is clamped to 0
        // to conMaxCriticalRate.
        float tCrital = pCrital / ConstDataStore.getDefault().conCritical + pLevelDelta * ConstDataStore.getDefault().conLvDominantCritical;
        return Mathf.Clamp(tCrital, 0, ConstDataStore.getDefault().conMaxCriticalRate);
    }

    /// <summary>
    /// 魔法暴击
    /// </summary>
    /// <param name="pCrital">主角的魔法暴击</param>
    /// <param name="pLevelDelta">等级差</param>
    /// <returns></returns>
    public static float calculateMagicalCrital(float pCrital, int pLevelDelta)
    {
        // Uses the same constants as the physical version, so both give the same value for the
        // same inputs.
        float tCrital = pCrital / ConstDataStore.getDefault().conCritical + pLevelDelta * ConstDataStore.getDefault().conLvDominantCritical;
        return Mathf.Clamp(tCrital, 0, ConstDataStore.getDefault().conMaxCriticalRate);
    }

    /// <summary>
    /// 计算技能伤害
    /// </summary>
    /// <param name="pSkillValue">技能属性值</param>
    /// <param name="pSkillFactor">技能放大系数</param>
    /// <param name="pAttribute">主角主属性值</param>
    /// <returns></returns>
    public static float calculateSkillDamage(float pSkillValue, float pSkillFactor, float pAttribute, bool pHasRandom = true)
    {
        // A negative main attribute counts as zero. With value 10, attribute 50 and factor 2 the
        // base is 110, and with randomness the result falls between 104.5 and 115.5.
        float tValue = pSkillValue + ((pAttribute > 0) ? pAttribute : 0) * pSkillFactor;
        if (pHasRandom)
        {
            return UnityEngine.Random.Range(0.95f * tValue, 1.05f * tValue);
        }
        return tValue;
    }

    /// <summary>
    /// 计算物理伤害
    /// </summary>
    /// <param name="pTargetPhyArmor">被攻击方的物理护甲</param>
    /// <param name="pPhyPierce">攻击方物理穿透</param>
    /// <param name="pSkillDamage">技能产生的伤害</param>
    /// <param name="pCritalJudge">暴击判定结果</param>
    /// <param name="pCritalStrength">暴击强度</param>
    /// <returns>\frac{\left(基础攻击*1+主属性值*物理攻击放大系数\r\n+技能初始伤害+主属性系数*技能放大系数\r\n\right)*\left(100+暴击伤害加成*暴击强度\r\n\right)}{100+\left(被攻击方物理护甲→拆分-物理穿透→拆分\right)*10\r\n}\left(\left(被攻击方物理护甲-物理穿透\right)被攻击目标物理护甲大于攻击方物理穿透时起作用\right)</returns>
    public static float calculatePhysicalDamage(float pTargetPhyArmor, float pPhyPierce, float pSkillDamage, float pCritalJudge, float pCritalStrength)
    {
        // When armor is at least pierce, the excess armor divides the damage: skill damage 100, no
        // crit, an excess of 20 and a constant of 1 give 100*100/120, about 83.3. When pierce
        // exceeds armor the surplus multiplies instead, and 0.0001 removes the two factors of 100:
        // a surplus of 20 gives 100*100*120*0.0001 = 120.
        if (pTargetPhyArmor >= pPhyPierce)
        {
            // The crit term is a percentage bonus: judge 1 with strength 50 makes it 150, which is
            // 1.5 times the damage, while judge 0 leaves it at 100.
            return pSkillDamage * (100 + pCritalJudge * pCritalStrength) / (100 + (pTargetPhyArmor - pPhyPierce) * ConstDataStore.getDefault().conPhysicalArmor);
        }
        else
        {
            return (pSkillDamage * (100 + pCritalJudge * pCritalStrength) * (100 - (pTargetPhyArmor - pPhyPierce) * ConstDataStore.getDefault().conPhysicalArmor)) * 0.0001f;
        }
    }

    /// <summary>
    /// 计算魔法伤害
    /// </summary>
    /// <param name="pTargetMagArmor">防御方魔法护甲属性</param>
    /// <param name="pMagStrength">进攻方魔法强度属性</param>
    /// <param name="pMagPierce">进攻方魔贯属性</param>
    /// <param name="pSkillDamage">技能产生的伤害</param>
    /// <param name="pCritalJudge">暴击判定</param>
    /// <param name="pCritalStrength">暴击强度属性</param>
    /// <returns></returns>
    public static float calculateMagicalDamage(float pTargetMagArmor, float pMagStrength, float pMagPierce, float pSkillDamage, float pCritalJudge, float pCritalStrength)
    {
        // Mirrors the physical formula with an extra multiplier of 1 + strength*conMagicStrength,
        // and with conMagicResist in place of conPhysicalArmor. Armor at or above pierce divides;
        // a pierce surplus multiplies.
        if (pTargetMagArmor >= pMagPierce)
        {
            return pSkillDamage * (1 + pMagStrength * ConstDataStore.getDefault().conMagicStrength) * (100 + pCritalJudge * pCritalStrength) / (100 + (pTargetMagArmor - pMagPierce) * ConstDataStore.getDefault().conMagicResist);
        }
        else
        {
            return pSkillDamage * (1 + pMagStrength * ConstDataStore.getDefault().conMagicStrength) * (100 + pCritalJudge * pCritalStrength) * (100 - (pTargetMagArmor - pMagPierce) * ConstDataStore.getDefault().conMagicResist) * 0.0001f;
        }
    }

    /// <summary>
    /// 计算治疗值
    /// </summary>
    /// <param name="pSkillValue">治疗技能属性值</param>
    /// <param name="pSkillFactor">技能放大系数</param>
    /// <param name="pAttribute">角色主属性通用</param>
    /// <param name="pMagStrenth">魔法剂量通用</param>
    /// <param name="pCureEffect">治疗加成通用</param>
    /// <returns></returns>
    public static float calculateCureValue(float pSkillValue, float pSkillFactor, float pAttribute, float pMagStrenth, float pCureEffect)
    {
        // The base is the skill value plus the non-negative attribute times the factor. Magic
        // strength adds a tenth of its conMagicStrength weight, and cure effect is a percent
        // bonus, so 20 multiplies by 1.2.
        return (pSkillValue + ((pAttribute > 0) ? pAttribute : 0) * pSkillFactor) * (1 + pMagStrenth * ConstDataStore.getDefault().conMagicStrength * 0.1f) * (100 + pCureEffect) * 0.01f;
    }
    //生命偷取：计算生命偷取生命数
    //物理伤害*生命偷取*0.05(系数,根据游戏调整:物理伤害爆击后的伤害)
    public static float calculateHemophagiaValue(float pPhysicalDamage, float pHemophagia)
    {
        // Linear in both inputs, so zero damage or zero drain gives zero.
        return pPhysicalDamage * pHemophagia * ConstDataStore.getDefault().conLifeDrain;
    }
    /// <summary>
    /// 计算回血值：战斗持续性恢复值
    /// </summary>
    /// <param name="pHpRecover"></param>
    /// <returns></returns>
    //回血值*每次恢复系数
    public static float calculatePersistentRecoverHp(float pHpRecover)
    {
        // Scales the recovery stat by conConstantLifeRecover on each tick; no clamp applies.
        return pHpRecover * ConstDataStore.getDefault().conConstantLifeRecover;
    }
    /// <summary>
    /// 计算回血值：战斗结束恢复值
    /// </summary>
    /// <param name="pHpRecover"></param>
    /// <returns></returns>
    public static float calculateFinishBattleRecoverHp(float pHpRecover)
    {
        // Returns the stat unchanged; no constant applies at battle end.
        return pHpRecover;
    }
    /// <summary>
    /// 计算回蓝值：每次攻击恢复值
    /// </summary>
    /// <param name="pMpRecover"></param>
    /// <param name="pPhysicalAttack"></param>
    /// <param name="pMagicalAttack"></param>
    /// <param name="pMaxMp"></param>
    /// <returns></returns> 
    public static float calculateAttackRecoverMp(float pMpRecover, float pPhysicalAttack, float pMagicalAttack, float pMaxMp)
    {
        // Per-attack energy is a share of max energy that shrinks as physical plus magical attack
        // grow, so heroes with higher attack regain less per attack.
        return (pMpRecover * ConstDataStore.getDefault().conAttackEnergyRecover * pMaxMp) / (pMpRecover * ConstDataStore.getDefault().conAttackEnergyRecover2 + pPhysicalAttack + pMagicalAttack);
    }
    /// <summary>
    /// 计算回蓝值：每次受击恢复值
    /// </summary>
    /// <param name="pMpRecover"></param>
    /// <param name="pDamage"></param>
    /// <param name="pPhysicalAttack"></param>
    /// <param name="pMagicalAttack"></param>
    /// <param name="pMaxMp"></param>
    /// <returns></returns>
    public static float calculateHitRecoverMp(float pMpRecover, float pDamage, float pPhysicalAttack, float pMagicalAttack, float pMaxHp, float pMaxMp)
    {
        // Like the attack version but scaled by damage taken over max life, so losing a tenth of
        // max life yields a tenth of what a hit for full life would.
        return (pMpRecover * ConstDataStore.getDefault().conHitEnergyRecover * pDamage * pMaxMp) / (pMaxHp * (pMpRecover * ConstDataStore.getDefault().conHitEnergyRecover2 + pPhysicalAttack + pMagicalAttack));
    }
    public static float calculateKillRecoverMp(float pMaxMp)
    {
        // A fixed fraction of max energy per kill, set by conHeroEnergyValue.
        return pMaxMp * ConstDataStore.getDefault().conHeroEnergyValue;
    }
    /// <summary>
    /// 计算回蓝值：每次战斗结束恢复值
    /// </summary>
    /// <param name="pMpRecover"></param>
    /// <returns></returns>
    public static float calculateFinishBattleRecoverMp(float pMpRecover)
    {
        // Returns the stat unchanged; no constant applies at battle end.
        return pMpRecover;
    }
    /// <summary>
    /// PVP战斗减伤值
    /// </summary>
    /// <param name="pOriginalHP">战斗结束后减伤前的总血量</param>
    /// <returns></returns>
    public static float calculatePVPDamageReduce(float pOriginalHP)
    {
        // Keeps the part of the life total left after the reduction fraction is removed; with a
        // reduction of 0.2, 1000 becomes 800.
        return pOriginalHP * (1 - ConstDataStore.getDefault().conPVPDamageReduction);
    }
    //获取颜色
    public static int getColor(int pQuality)
    {
        // Integer division groups qualities in threes: 1 to 3 give 1, 4 to 6 give 2, and 7 to 9
        // give 3.
        int result = (pQuality + 2) / 3; //强制转换为int类型
        return result;
    }
    //获取颜色成长系数
    public static float getColorGrowFactor(int pColor)
    {
        // Any color other than White, Green or Blue, unknown values included, gets the purple
        // factor.
        if (pColor == (int)HeroColorType.White)
        {
            return ConstDataStore.getDefault().conWhiteGrow;
        }
        else if (pColor == (int)HeroColorType.Green)
        {
            return ConstDataStore.getDefault().conGreenGrow;
        }
        else if (pColor == (int)HeroColorType.Blue)
        {
            return ConstDataStore.getDefault().conBlueGrow;
        }
        return ConstDataStore.getDefault().conPurpleGrow;
    }
    //获取星级成长系数
    public static float getStarGrowFactor(int pStar)
    {
        // Any star value other than the first three, out-of-range ones included, gets the
        // fourth-star factor.
        if (pStar == (int)HeroStarType.STAR_1)
        {
            return ConstDataStore.getDefault().conStar1Grow;
        }
        else if (pStar == (int)HeroStarType.STAR_2)
        {
            return ConstDataStore.getDefault().conStar2Grow;
        }
        else if (pStar == (int)HeroStarType.STAR_3)
        {
            return ConstDataStore.getDefault().conStar3Grow;
        }
        return ConstDataStore.getDefault().conStar4Grow;
    }

    //获取力量成长值
    public static float getPowerGrow(float pInitial, int pHeroColor, float pStarGrowFactor)
    {
        // Color acts both as a multiplier and as the lookup key: initial 2, color 2 with a factor
        // of 0.5, and a star factor of 1.2 give 2*2.5*1.2 = 6.0.
        float result = pInitial * (pHeroColor + getColorGrowFactor(pHeroColor)) * pStarGrowFactor;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取敏捷成长值
    public static float getAgilityGrow(float pInitial, int pHeroColor, float pStarGrowFactor)
    {
        // Same formula as the power growth, applied to agility.
        float result = pInitial * (pHeroColor + getColorGrowFactor(pHeroColor)) * pStarGrowFactor;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取智力成长值
    public static float getIntelligenceGrow(float pInitial, int pHeroColor, float pStarGrowFactor)
    {
        // Same formula as the power growth, applied to intelligence.
        float result = pInitial * (pHeroColor + getColorGrowFactor(pHeroColor)) * pStarGrowFactor;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取力量属性值
    public static float getPower(float pInitial, float pPowerGrow, float pHeroLevel)
    {
        // Linear in level and rounded to one decimal: initial 20, growth 6.0 and level 10 give
        // 80.0.
        float result = pInitial + pPowerGrow * pHeroLevel;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取敏捷属性值
    public static float getAgility(float pInitial, float pAgilityGrow, float pHeroLevel)
    {
        float result = pInitial + pAgilityGrow * pHeroLevel;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取智力属性值
    public static float getIntelligence(float pInitial, float pIntelligenceGrow, float pHeroLevel)
    {
        float result = pInitial + pIntelligenceGrow * pHeroLevel;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取攻击时间间隔
    public static float getAttackInterval(float pInitial, float pAddition)
    {
        // The addition is limited to -80..400, which bounds the interval between a fifth and five
        // times the initial value. With initial 2 and addition 25 the result is 200/125 = 1.6; for
        // a positive initial the second clamp matches those same bounds.
        pAddition = Mathf.Clamp(pAddition, -80, 400);

        float result = 100 * pInitial / (100 + pAddition);
        result = Mathf.Clamp(result, pInitial * 0.2f, pInitial * 5f);

        return ((float)System.Math.Round((System.Double)result, 1));
    }
    //获取魔甲成长值
    public static float getMagicalArmor(float pInitial, int pHeroLevel)
    {
        // Magic armor grows by a flat conMagicalDefenceGrow per level, unlike the other derived
        // stats, which scale with an attribute.
        float result = pInitial + pHeroLevel * ConstDataStore.getDefault().conMagicalDefenceGrow;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取物攻成长值
    public static float getPhysicalAttack(float pInitial, float pMainAttrValue)
    {
        float result = pInitial + pMainAttrValue * ConstDataStore.getDefault().conMainAttributeAttackGrow;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取血量成长值
    public static float getMaxHp(float pInitial, float pPower)
    {
        float result = pInitial + pPower * ConstDataStore.getDefault().conMaxLifeGrow;
        // Unlike the other stats, max life is rounded to a whole number.
        return ((float)System.Math.Round((System.Double)result, 0));
    }

    //获取回血成长值
    public static float getRecoverHp(float pInitial, float pPower)
    {
        float result = pInitial + pPower * ConstDataStore.getDefault().conLifeRecoverGrow;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取物甲成长值
    public static float getPhysicalArmor(float pInitial, float pAgility)
    {
        float result = pInitial + pAgility * ConstDataStore.getDefault().conPhysicalArmorGrow;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取攻速成长值
    public static float getAttackSpeedAddition(float pInitial, float pAgility)
    {
        float result = pInitial + pAgility * ConstDataStore.getDefault().conAttackSpeedGrow;
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取魔攻成长值
    public static float getMagicalAttack(float pInitial, float pIntelligence)
    {
        float result = pInitial + pIntelligence * ConstDataStore.getDefault().conMagicStrengthGrow;
        return ((float)System.Math.Round((System.Double)result, 1));
    }
    //获取回蓝成长值
    public static float getRecoverMp(float pInitial, float pIntelligence)
    {
        float result = pInitial + pIntelligence * ConstDataStore.getDefault().conEnergyRecoverGrow;
        return ((float)System.Math.Round((System.Double)result, 1));
    }
    //取最大魔法值
    public static float getMaxMp(int pLevel, int pQuality, int pStar, float pIntelligence)
    {
        ConstMetadata tMeta = ConstDataStore.getDefault();
        // This color index is one higher than getColor's for the same quality: quality 4 gives 9/3
        // = 3 here but 2 there.
        int pColor = (pQuality + 5) / 3;
        // Energy grows with level, with the square of quality, and with the square of (star plus
        // color squared minus color), each weighted by a metadata factor. A term in the square of
        // intelligence is added on top, and the total is rounded to a whole number.
        float result = tMeta.conMaxEnergy * (9 + pLevel + tMeta.conEnergyFactor1 * 0.1f * Mathf.Pow((float)pQuality, 2) + tMeta.conEnergyFactor2 * 0.1f * pQuality * Mathf.Pow(pStar + Mathf.Pow((float)pColor, 2) - pColor, 2)) + tMeta.conEnergyFactor3 * Mathf.Pow(pIntelligence, 2) * 0.001f;
        return ((float)System.Math.Round((System.Double)result, 0));
    }
    public static float getOtherAttribute(float pInitial)
    {
        float result = (pInitial);
        return ((float)System.Math.Round((System.Double)result, 1));
    }
	//计算技能战斗力
    public static float getSkillCombatValue(int pSkillLevel)
    {
        // Levels of zero and below add nothing. Level 1 gives the base value and each further
        // level multiplies by conSkillLevelBattlePoint, so level 3 is the base times that ratio
        // squared.
        if(pSkillLevel <= 0)
        {
            return 0;
        }
        float result = (ConstDataStore.getDefault().conSkillBaseBattlePoint * Mathf.Pow(ConstDataStore.getDefault().conSkillLevelBattlePoint, (pSkillLevel - 1)));
        return ((float)System.Math.Round((System.Double)result, 1));
    }

    //获取战斗力血量 蓝量战力
    public static void getBattlePoints(float pPhyAtk, float pMagAtk, float pPhyArmor, float pPhyArmorP, float pMagArmor, float pMagArmorP, float pPhyCri, float pMagCri, float pHp, float pMp, float pMaxHp, float pMaxMp, bool pNeedTopRatio, bool pNeedBottomRatio, ref int pTopPoint, ref int pBottomPoint)
    {
        // Both adjustments start at 1. pNeedTopRatio zeroes both and takes priority over
        // pNeedBottomRatio, which halves only the energy side.
        float tTopBattleAdjust = 1;
        float tBottomBattleAdjust = 1;

        if (pNeedTopRatio)
        {
            tTopBattleAdjust = 0;
            tBottomBattleAdjust = 0;
        }else if (pNeedBottomRatio)
        {
            tTopBattleAdjust = 1;
            tBottomBattleAdjust = 0.5f;
        }

        // Each point is current over max scaled to 10000, cast to int, then clamped to 0..10000;
        // 500 of 1000 life gives 5000.
        pTopPoint = Mathf.Clamp((int)(pHp * tTopBattleAdjust / pMaxHp * 10000), 0, 10000);
        pBottomPoint = Mathf.Clamp((int)(pMp * tBottomBattleAdjust / pMaxMp * 10000), 0, 10000);
    }

    /// <summary>
    /// 获取CIArray
    /// </summary>
    /// <param name="pOriginalA">起始A</param>
    /// <param name="pOriginalB">起始B</param>
    public static string getCIA(string pOriginalA, string pOriginalB)
    {
        string rstValue = string.Empty;
        // Joins the two inputs around a fixed separator string and hashes the UTF-8 bytes with
        // MD5. Each of the 16 digest bytes becomes two lowercase hex digits, giving 32 characters.
        string rstOther = pOriginalA + "<_SALT_PLACEHOLDER_>" + pOriginalB;
        MD5 tMD5 = new MD5CryptoServiceProvider();
        byte[] tMD5bs = Encoding.UTF8.GetBytes(rstOther);
        tMD5bs = tMD5.ComputeHash(tMD5bs);
        // Clear releases the hash object once the digest has been taken.
        tMD5.Clear();
        for (int i = 0; i < tMD5bs.Length; ++i)
            rstValue += Convert.ToString(tMD5bs[i], 16).PadLeft(2, '0');
        rstValue = rstValue.PadLeft(32, '0');
        return rstValue;
    }//结束getCIA函数

    /// <summary>
    /// 获取战斗力
    /// </summary>
    /// <param name="pPhyAtk">物理攻击</param>
    /// <param name="pMagAtk">魔法攻击</param>
    /// <param name="pPhyArmor">物理护甲</param>
    /// <param name="pMagArmor">魔法护甲</param>
    /// <param name="pPhyCri">物理暴击</param>
    /// <param name="pMagCri">魔法暴击</param>
    /// <param name="pAtkSpeedAdd">攻击速度</param>
    /// <param name="pCriticalStrength">暴击强度</param>
    /// <param name="pDodge">闪避</param>
    /// <param name="pHemophagia">生命偷取</param>
    /// <param name="pCure">治疗效果</param>
    /// <param name="pHpRecover">生命恢复</param>
    /// <param name="pMpRecover">能量恢复</param>
    /// <param name="pMaxHp">最大生命值</param>
    /// <param name="pSkillLevel1">技能等级1</param>
    /// <param name="pSkillLevel2">技能等级2</param>
    /// <param name="pSkillLevel3">技能等级3</param>
    /// <param name="pSkillLevel4">技能等级4</param>
    public static int getCombatValue(float pPhyAtk, float pMagAtk, float pPhyArmor,float pMagArmor,float pPhyArmorP, float pMagArmorP,float pPhyCri, float pMagCri,float pAtkSpeedAdd,float pCriticalStrength,float pDodge, float pHemophagia,float pCure,float pHpRecover,float pMpRecover,float pMaxHp, int pSkillLevel1, int pSkillLevel2, int pSkillLevel3, int pSkillLevel4)
    {
        float combat = 0;
        ConstMetadata meta = ConstDataStore.getDefault();

        // A weighted sum of all stats plus the four skill values. Each armor and its P counterpart
        // share one weight, and critical strength counts 3 per point above 50, so 50 adds nothing
        // and 40 subtracts 30. The parameter order puts both armors before both P values, unlike
        // getBattlePoints.
        combat = pPhyAtk * meta.conPhysicalAttackBattlePoint + pMagAtk * meta.conMagicalAttackBattlePoint + (pPhyArmor + pPhyArmorP) * meta.conPhysicalDefenceBattlePoint + (pMagArmor + pMagArmorP) * meta.conMagicalDefenceBattlePoint + (pPhyCri + pMagCri) * meta.conCriticalRateBattlePoint + pAtkSpeedAdd * meta.conAttackSpeedPoint + (pCriticalStrength - 50) * 3 + pDodge * meta.conDodgeBattlePoint + pHemophagia * meta.conDrainLifeBattlePoint + pCure * meta.conHealEffectBattlePoint + pHpRecover * meta.conLifeRecoverBattlePoint + pMpRecover * meta.conEnergyRecoverBattlePoint + pMaxHp * meta.conLifeBattlePoint + getSkillCombatValue(pSkillLevel1) + getSkillCombatValue(pSkillLevel2) + getSkillCombatValue(pSkillLevel3) + getSkillCombatValue(pSkillLevel4);

        // The cast truncates toward zero, so 1234.9 becomes 1234.
        return (int)combat;
    }
}

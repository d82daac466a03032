/*
 * Holds hero level rows keyed by heroLevel. In these rows heroEXP acts as a cumulative experience
 * threshold, and needQuality and needStar gate each level. The helpers read getAll in its stored
 * order and treat the last row as the highest level. They use it to turn total experience into a
 * level plus leftover, to find the experience span of one level, and to test level caps from the
 * player's level, the end of the table and quality and star requirements. Quality is compared
 * through Formulas.getColor in most helpers but directly in getLevelLimit.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 英雄升级
/// </summary>
public class HeroLevelUpgradeDataStore : BaseDataStore<HeroLevelUpgradeMetadata>
{
    #region base reset
    protected override string getKey(HeroLevelUpgradeMetadata pMetadata)
    {
        // heroLevel is the key, so getDataByHeroLevel takes a level directly.
        return pMetadata.heroLevel.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 得到某一英雄等级数据
    /// </summary>
    /// <param name="level">英雄等级</param>
    /// <returns></returns>
    public static HeroLevelUpgradeMetadata getDataByHeroLevel(int level)
    {
        HeroLevelUpgradeDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroLevelUpgradeDataStore>();
        if (vStore != null)
        {
            BaseMetadata vMetadata = vStore.getMetadataWithKey(level.ToString());
            if (vMetadata != null)
            {
                return vMetadata as HeroLevelUpgradeMetadata;
            }
        }
        return null;
    }

    /// <summary>
    /// 得到某一等级所需要的总经验
    /// </summary>
    /// <param name="pLevel"></param>
    /// <returns></returns>
    public static int getRequiredExpOfLevel(int pLevel)
    {
        HeroLevelUpgradeDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroLevelUpgradeDataStore>();

        HeroLevelUpgradeMetadata vMeta = getDataByHeroLevel(pLevel);
        // Level 1 needs its whole heroEXP, since there is no lower row to subtract.
        if (pLevel == 1)
        {
            return vMeta.heroEXP;
        }
        else if (pLevel >= (vStore.getAll()[vStore.getAll().Count - 1].heroLevel + 1))
        {
            return 0;
        }
        else
        {
            HeroLevelUpgradeMetadata vFrontMeta = getDataByHeroLevel(pLevel - 1);
            // Other levels need the gap between cumulative thresholds. A level 3 threshold of 500
            // and a level 2 threshold of 250 give 250.
            return vMeta.heroEXP - vFrontMeta.heroEXP;
        }
    }

    /// <summary>
    /// 根据经验，获取对应的等级，和剩余的经验
    /// </summary>
    /// <param name="pExp"></param>
    /// <param name="pQuality"></param>
    /// <param name="pStar"></param>
    /// <param name="pLeftExp"></param>
    /// <returns></returns>
    public static int getLevelAndLeftExpByExp(int pExp, int pQuality, int pStar, out int pLeftExp)
    {
        HeroLevelUpgradeDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroLevelUpgradeDataStore>();
        List<HeroLevelUpgradeMetadata> vList = vStore.getAll();
        // At or past the last threshold, the hero is one level above the table's last row and has
        // no leftover.
        if (pExp >= vList[vList.Count - 1].heroEXP)
        {
            pLeftExp = 0;
            return vList[vList.Count - 1].heroLevel + 1;
        }
        // Below the first threshold, the hero stays at the first row's level and all of its
        // experience is leftover.
        if (pExp < vList[0].heroEXP)
        {
            pLeftExp = pExp;
            return vList[0].heroLevel;
        }
        // Finds the first row whose threshold exceeds pExp. With thresholds 100, 250 and 500 and
        // pExp 300, that is the 500 row.
        for (int vI = 1; vI < vList.Count; vI++)
        {
            HeroLevelUpgradeMetadata vMeta = vList[vI];
            if (pExp < vMeta.heroEXP)
            {
                // The hero qualifies when its color rank is above the color of the row's
                // needQuality, or equal to it with at least needStar stars.
                if(Formulas.getColor(pQuality) > Formulas.getColor(vList[vI].needQuality) ||
                    (Formulas.getColor(pQuality) == Formulas.getColor(vList[vI].needQuality) &&
                    pStar >= vList[vI].needStar))
                {
                    // A qualified hero keeps the experience past the previous threshold as
                    // leftover: 300 - 250 = 50 in the example above.
                    pLeftExp = pExp - vList[vI - 1].heroEXP;
                    return vMeta.heroLevel;
                }
                else
                {
                    // An unqualified hero gets the same level back, but its leftover is cut to 0.
                    pLeftExp = 0;
                    return vList[vI].heroLevel;
                }
            }
        }

        // Reached only when no row after the first has a threshold above pExp.
        pLeftExp = pExp;
        return 1;
    }

    /// <summary>
    /// 是否已经满级
    /// </summary>
    /// <param name="pLevel"></param>
    /// <param name="pExp"></param>
    /// <param name="pQuality"></param>
    /// <param name="pStar"></param>
    /// <returns></returns>
    public static bool isFull(int pLevel, int pExp, int pQuality, int pStar)
    {
        // A hero at 10 or more levels above the current player is full. At player level 30, a hero
        // at level 40 is full.
        if (pLevel >= PlayerDetailData.getCurrent().level + 10)
        {
            return true;
        }
        HeroLevelUpgradeDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroLevelUpgradeDataStore>();
        List<HeroLevelUpgradeMetadata> vList = vStore.getAll();
        // Any level past the table's last row is full.
        if (pLevel > vList[vList.Count - 1].heroLevel)
        {
            return true;
        }
        foreach (HeroLevelUpgradeMetadata vMeta in vList)
        {
            // At the row for this level, a hero whose color rank is below needQuality's color, or
            // equal to it but short on stars, cannot rise further.
            if (vMeta.heroLevel == pLevel && 
                Formulas.getColor(pQuality) <= Formulas.getColor(vMeta.needQuality))
            {
                if (Formulas.getColor(pQuality) != Formulas.getColor(vMeta.needQuality) || 
                    pStar < vMeta.needStar)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 是否已到饱和，达到下一次升级条件
    /// </summary>
    /// <param name="quality"></param>
    /// <param name="star"></param>
    /// <returns></returns>
    public static int getLevelLimit(int quality, int star)
    {
        HeroLevelUpgradeDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroLevelUpgradeDataStore>();
        List<HeroLevelUpgradeMetadata> vList = vStore.getAll();
        int vLevel = 0;
        foreach (HeroLevelUpgradeMetadata vMeta in vList)
        {
            // Raw quality and star values are compared, and the last row in list order that
            // satisfies both sets the result. For rows at levels 10 and 20 needing quality 1 and
            // 2, quality 1 with star 0 gives 11.
            if (quality >= vMeta.needQuality && 
                star >= vMeta.needStar)
            {
                vLevel = vMeta.heroLevel;
            }
        }
        // With no qualifying row, the limit is 1.
        return vLevel + 1;
    }
    #endregion
}

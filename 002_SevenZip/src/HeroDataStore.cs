/*
 * Looks up hero rows by heroID and resolves hero presentation and skills for a chosen skin. All
 * skin helpers share one rule: pIndex counts skins from 1 into avatarList, and 0 or an
 * out-of-range index means the base hero, whose own fields are returned. A valid index fetches the
 * skin row from HeroAvatarDataStore and falls back to the base value when that row is missing. The
 * remaining helpers order heroes by red-point state, rarity and ID, or by heroNumber.
 */
using System.Collections.Generic;

/// <summary>
/// 英雄配置表
/// </summary>
public class HeroDataStore : BaseDataStore<HeroMetadata>
{
    #region base reset
    protected override string getKey(HeroMetadata pMetadata)
    {
        // heroID as a string is the key that getDataByHeroID relies on.
        return pMetadata.heroID.ToString();
    }
    #endregion 

    #region static

    /// <summary>
    /// 得到某一英雄的数据
    /// </summary>
    /// <param name="pHeroID">英雄ＩＤ</param>
    /// <returns></returns>
    public static HeroMetadata getDataByHeroID(int pHeroID)
    {
        HeroDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroDataStore>();
        if (vStore != null)
        {
            // Null when the store is missing or no hero has this ID.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pHeroID.ToString());
            if (vMetadata != null)
            {
                return vMetadata as HeroMetadata;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据稀有度排序
    /// </summary>
    /// <returns></returns>
    public static List<HeroMetadata> getAllSortByRartiy()
    {
        HeroDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroDataStore>();
        if (vStore != null)
        {
            // The list from getAll is sorted in place and then returned.
            List<HeroMetadata> vList = vStore.getAll();
            // Heroes whose handbook red point shows come first, and among two such heroes hero 11
            // leads. Otherwise higher heroRarity comes first, and equal rarity falls back to
            // ascending heroID. With no red points, rarity 5 hero 30 precedes rarity 4 hero 2,
            // which in turn precedes rarity 4 hero 7.
            vList.Sort(delegate(HeroMetadata left, HeroMetadata right) 
            {
                if (ViewHandBookData.ShowRedPoint(left.heroID) && !ViewHandBookData.ShowRedPoint(right.heroID))
                {
                    return -1;
                }
                else if (!ViewHandBookData.ShowRedPoint(left.heroID) && ViewHandBookData.ShowRedPoint(right.heroID))
                {
                    return 1;
                }
                else if(ViewHandBookData.ShowRedPoint(left.heroID) && ViewHandBookData.ShowRedPoint(right.heroID))
                {
                    // When both heroes show a red point but neither or both is hero 11, the
                    // comparison drops through to the rarity rule below.
                    if(left.heroID == 11 && right.heroID != 11)
                        return -1;
                    else if(right.heroID == 11 && left.heroID != 11)
                        return 1;                     
                }
                if (left.heroRarity < right.heroRarity)
                {
                    return 1;
                }
                else if (left.heroRarity == right.heroRarity)
                {
                    if (left.heroID > right.heroID)
                    {
                        return 1;
                    }
                    else if (left.heroID == right.heroID)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            });
            return vList;
        }
        // Null is returned only when the store is absent.
        return null;
    }

    /// <summary>
    /// 是否拥有可替换皮肤
    /// </summary>
    /// <param name="pMeta"></param>
    /// <returns></returns>
    public static bool hasAvatarToChange(HeroMetadata pMeta)
    {
        // True when avatarList has at least one skin entry. pMeta and its avatarList must not be
        // null.
        return pMeta.avatarList.Length > 0;
    }

    /// <summary>
    /// 得到一指定下标的名称
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static string getNameOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {/// 服务器从1开始，本地从0开始
        // Given avatarList {2001, 2002}, pIndex 1 reads skin 2001 and pIndex 2 reads skin 2002.
        // pIndex 0 or 3 returns the hero's own localized name.
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0) 
        {
            return Localization.Get(pMeta.heroNameID.ToString());
        }
        // pIndex - 1 converts the one-based index to the array position.
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        
        if (vMeta == null)
        {
            // A listed skin ID that has no row is logged as a warning and treated as the base hero
            // instead of failing.
            UnityEngine.Debug.LogWarning(pMeta.heroName + "'s avatar : " + pIndex + " doesn't exist!");
            return Localization.Get(pMeta.heroNameID.ToString());
        }
        return Localization.Get(vMeta.avatarNameID.ToString());
    }

    /// <summary>
    /// 得到指定下标的头像名称
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static string getIconOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        // Uses the same index rule as getNameOfAvatarIndex but returns the hero's icon name.
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0)
        {
            return pMeta.heroIcon;
        }
        // A valid index reads the skin's heroIcon. A missing skin row logs a warning and falls
        // back to the hero's own icon.
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        if (vMeta == null)
        {
            UnityEngine.Debug.LogWarning(pMeta.heroName + "'s avatar : "  + pIndex + " doesn't exist!");
            return pMeta.heroIcon;
        }
        return vMeta.heroIcon;
    }

    /// <summary>
    /// 得到模型的ID
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static int getModelIdOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        // Model ID follows the same rule: heroModelID for index 0 or out of range, and the skin's
        // heroModelID otherwise.
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0) 
        {
            return pMeta.heroModelID;
        }
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        if (vMeta == null)
        {
            UnityEngine.Debug.LogWarning(pMeta.heroName + "'s avatar : " + pIndex + " doesn't exist!");
            return pMeta.heroModelID;
        }
        return vMeta.heroModelID;
    }

    /// <summary>
    /// 得到英雄详细信息背景图名称
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static string getBgNameOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        // Returns the background picture name, with the same fallback from a bad index or missing
        // skin row to heroBGpicture.
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0) 
        {
            return pMeta.heroBGpicture;
        }
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        if (vMeta == null)
        {
            UnityEngine.Debug.LogWarning(pMeta.heroName + "'s avatar : " + pIndex + " doesn't exist!");
            return pMeta.heroBGpicture;
        }
        return vMeta.heroBGpicture;
    }

    /// <summary>
    /// 得到背景动画类型
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static int getBgTypeOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        // Returns the background type, falling back to heroBGType for the base hero or an unknown
        // skin.
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0)
        {
            return pMeta.heroBGType;
        }
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        if (vMeta == null)
        {
            UnityEngine.Debug.LogWarning(pMeta.heroName + "'s avatar : " + pIndex + " doesn't exist!");
            return pMeta.heroBGType;
        }
        return vMeta.heroBGType;
    }

    /// <summary>
    /// 得到一级技能
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static int getBaseSkillIdOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        // Skill slots map by position: altSkillList[0] replaces skill0ID, and entries 1 to 4
        // replace skill1ID to skill4ID in the methods below.
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0)
        {
            return pMeta.skill0ID;
        }
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        // A skin overrides a skill only when its entry is positive. Zero or less, or a missing
        // skin row, keeps the hero's own skill0ID. For example, altSkillList {0, 5012, ...} keeps
        // skill0ID but swaps in 5012 for skill1ID.
        if (vMeta != null &&
            vMeta.altSkillList[0] > 0)
        {
            return vMeta.altSkillList[0];
        }
        return pMeta.skill0ID;
    }

    /// <summary>
    /// 得到升阶技
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static int getUniqueSkillIdOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0)
        {
            return pMeta.skill1ID;
        }
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        // Applies the same positive-entry override rule, for position 1 against skill1ID.
        if (vMeta != null &&
            vMeta.altSkillList[1] > 0)
        {
            return vMeta.altSkillList[1];
        }
        return pMeta.skill1ID;
    }

    /// <summary>
    /// 得到超能技
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static int getSecondSkillIdOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0)
        {
            return pMeta.skill2ID;
        }
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        // Position 2 of altSkillList overrides skill2ID only when it is positive.
        if (vMeta != null &&
            vMeta.altSkillList[2] > 0)
        {
            return vMeta.altSkillList[2];
        }
        return pMeta.skill2ID;
    }

    /// <summary>
    /// 得到连锁技
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static int getThirdSkillIdOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0)
        {
            return pMeta.skill3ID;
        }
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        // Position 3 of altSkillList overrides skill3ID only when it is positive.
        if (vMeta != null &&
            vMeta.altSkillList[3] > 0)
        {
            return vMeta.altSkillList[3];
        }
        return pMeta.skill3ID;
    }

    /// <summary>
    /// 免费技能
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static int getForthSkillIdOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0)
        {
            return pMeta.skill4ID;
        }
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        // Position 4 of altSkillList overrides skill4ID only when it is positive.
        if (vMeta != null &&
            vMeta.altSkillList[4] > 0)
        {
            return vMeta.altSkillList[4];
        }
        return pMeta.skill4ID;
    }

    /// <summary>
    /// 皮肤换装的被动技能
    /// </summary>
    /// <param name="pMeta"></param>
    /// <param name="pIndex"></param>
    /// <returns></returns>
    public static List<int> getAdditionSkillIDsOfAvatarIndex(HeroMetadata pMeta, int pIndex)
    {
        // The base hero (index 0 or out of range) and a missing skin row both yield an empty list,
        // so callers can iterate the result without a null check.
        List<int> vResultList = new List<int>();
        if (pIndex > pMeta.avatarList.Length ||
            pIndex <= 0)
        {
            return vResultList;
        }
        HeroAvatarMetadata vMeta = HeroAvatarDataStore.getDataByAvatarID(pMeta.avatarList[pIndex - 1]);//pIndex为0说明是本体
        if (vMeta != null)
        {
            // Every entry is copied, including IDs of zero or less, whereas hasEffect in
            // HeroAvatarDataStore counts only positive ones.
            foreach(int vSkill in vMeta.additionSkillList)
            {
                vResultList.Add(vSkill);
            }
        }
        return vResultList;
    }

    /// <summary>
    /// 英雄排序
    /// </summary>
    /// <param name="pHeroIDx"></param>
    /// <param name="pHeroIDy"></param>
    /// <returns></returns>
    public static int compareHero(int pHeroIDx, int pHeroIDy)
    {
        // Both IDs need rows in the table. The order is ascending heroNumber, so heroNumber 4
        // against 9 returns -1.
        HeroMetadata metax = getDataByHeroID(pHeroIDx);
        int x = metax.heroNumber;
        HeroMetadata metay = getDataByHeroID(pHeroIDy);
        int y = metay.heroNumber;
        if (x > y)
        {
            return 1;
        }
        else if (x < y)
        {
            return -1;
        }
        else
            return 0;
    }
    #endregion
}

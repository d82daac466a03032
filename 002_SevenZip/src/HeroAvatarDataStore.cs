/*
 * Holds hero skin rows keyed by avatarID and derives two things from a row: the unlock cost,
 * parsed into TaskReward entries, and whether the skin changes any skills. HeroDataStore resolves
 * skin-specific names, icons, models and skills through getDataByAvatarID.
 */
using System.Collections.Generic;

/// <summary>
/// 英雄皮肤
/// </summary>
public class HeroAvatarDataStore : BaseDataStore<HeroAvatarMetadata>
{
    #region base reset
    protected override string getKey(HeroAvatarMetadata pMetadata)
    {
        // avatarID is the key, and it matches the avatar IDs listed in a hero's avatarList.
        return pMetadata.avatarID.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 得到某一英雄形象的数据
    /// </summary>
    /// <param name="pAvatarID">形象ＩＤ</param>
    /// <returns></returns>
    public static HeroAvatarMetadata getDataByAvatarID(int pAvatarID)
    {
        HeroAvatarDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroAvatarDataStore>();
        if (vStore != null)
        {
            //根据索引作为唯一请求鍵值
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pAvatarID.ToString());
            if (vMetadata != null)
            {
                return vMetadata as HeroAvatarMetadata;
            }
        }
        // Null when either the store or the skin row is missing.
        return null;
    }

    /// <summary>
    /// 得到开启消耗
    /// </summary>
    /// <param name="pMeta"></param>
    /// <returns></returns>
    public static List<TaskReward> getCostList(HeroAvatarMetadata pMeta)
    {
        List<TaskReward> vList = new List<TaskReward>();
        foreach (string vStr in pMeta.changeCost)
        {
            // Each cost entry is underscore-separated. "2_500" sets type 2 and Value 500, while
            // "5_1001_3" sets type 5, Id 1001 and Value 3.
            string[] vData = vStr.Split('_');
            TaskReward vTaskReward = new TaskReward();
            int vTypeValue = 0;
            // Parts that cannot be parsed are left at 0, because TryParse writes 0 on failure.
            // Entries with any other number of parts keep only their type.
            int.TryParse(vData[0], out vTypeValue);
            vTaskReward.SourceType = (ResourceType)vTypeValue;

            if (vData.Length == 2)
            {
                int.TryParse(vData[1], out vTaskReward.Value);
            }
            else if (vData.Length == 3)
            {
                int.TryParse(vData[1], out vTaskReward.Id);
                int.TryParse(vData[2], out vTaskReward.Value);
            }
            // Every entry produces one TaskReward, so the result has as many items as changeCost
            // has strings.
            vList.Add(vTaskReward);
        }
        return vList;
    }
    /// <summary>
    /// 是否有技能改变
    /// </summary>
    /// <param name="pMeta"></param>
    /// <returns></returns>
    public static bool hasEffect(HeroAvatarMetadata pMeta)
    {
        bool vResult = false;
        // A positive skill ID in either list is enough to return true. Entries of zero or less
        // count as no change.
        foreach (int vSkill in pMeta.altSkillList)
        {
            if (vSkill > 0)
            {
                vResult = true;
                break;
            }
        }

        foreach (int vSkill in pMeta.additionSkillList)
        {
            if (vSkill > 0)
            {
                vResult = true;
                break;
            }
        }

        return vResult;
    }
    #endregion
}

/*
 * Maps player levels to hero count caps for the endless road by scanning rows keyed by
 * exoticHeroNumber.
 */
using System.Collections.Generic;

/// <summary>
/// 无限之路玩家等级配置
/// </summary>
public class InfiniteRoadHeroCountDataStore : BaseDataStore<InfiniteRoadHeroCountMetadata>
{
    #region base reset
    protected override string getKey(InfiniteRoadHeroCountMetadata pMetadata)
    {
        // exoticHeroNumber is the key, so getDataByCount looks rows up by hero count.
        return pMetadata.exoticHeroNumber.ToString();
    }
    #endregion

    #region static
    /// <summary>
    /// 根据ＩＤ，获取某一数据
    /// </summary>
    /// <param name="pHeroCount"></param>
    /// <returns></returns>
    public static InfiniteRoadHeroCountMetadata getDataByCount(int pHeroCount)
    {
        InfiniteRoadHeroCountDataStore vStore = Singleton<DataManager>.Instance.getDataStore<InfiniteRoadHeroCountDataStore>();
        if (vStore != null)
        {
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pHeroCount.ToString());
            if (vMetadata != null)
            {
                return vMetadata as InfiniteRoadHeroCountMetadata;
            }
        }
        return null;
    }
    /// <summary>
    /// 获得指定等级对应的英雄上限数量
    /// </summary>
    /// <param name="pPlayLevel"></param>
    /// <returns></returns>
    public static int getMaxHeroCountByLevel(int pPlayLevel)
    {
        InfiniteRoadHeroCountDataStore vStore = Singleton<DataManager>.Instance.getDataStore<InfiniteRoadHeroCountDataStore>();
        List<InfiniteRoadHeroCountMetadata> vList = new List<InfiniteRoadHeroCountMetadata>();
        vList = vStore.getAll();
        // Rows are read in getAll order, and the first whose playerLevel exceeds pPlayLevel gives
        // the cap as its count minus one. With rows (count 5, level 10) and (count 6, level 20),
        // player level 15 yields 5.
        foreach (InfiniteRoadHeroCountMetadata vMeta in vList)
        {
            if (vMeta.playerLevel > pPlayLevel)
            {
                return (vMeta.exoticHeroNumber - 1);
            }
        }
        // When no row's playerLevel is above pPlayLevel, the cap is fixed at 12.
        return (12);
    }
    #endregion
}

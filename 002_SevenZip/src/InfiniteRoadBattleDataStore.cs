/// <summary>
/// 无尽之路关卡基本数据
/// </summary>
public class InfiniteRoadBattleDataStore : BaseDataStore<InfiniteRoadBattleMetadata>
{
    #region base reset
    protected override string getKey(InfiniteRoadBattleMetadata pMetadata)
    {
        // Rows are keyed by exoticID, which getDataByBattleID matches with its battle ID.
        return pMetadata.exoticID.ToString();
    }
    #endregion

    #region static
    /// <summary>
    /// 根据战斗ＩＤ，获取战斗数据
    /// </summary>
    /// <param name="pBattleID"></param>
    /// <returns></returns>
    public static InfiniteRoadBattleMetadata getDataByBattleID(int pBattleID)
    {
        InfiniteRoadBattleDataStore vStore = Singleton<DataManager>.Instance.getDataStore<InfiniteRoadBattleDataStore>();
        if (vStore != null)
        {
            // Null when either the store or the battle row is missing.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pBattleID.ToString());
            if (vMetadata != null)
            {
                return vMetadata as InfiniteRoadBattleMetadata;
            }
        }
        return null;
    }

    /// <summary>
    /// 得到无限战斗基本数据
    /// </summary>
    /// <returns></returns>
    public static InfiniteRoadBattleMetadata getInfiniteMetadata()
    {
        // Always reads the row keyed 1, so the base endless-road battle data must live in that
        // row.
        return getDataByBattleID(1);
    }

    #endregion
}

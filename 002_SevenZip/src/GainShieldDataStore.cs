/// <summary>
/// 获取屏蔽配置表
/// </summary>
public class GainShieldDataStore : BaseDataStore<GainShieldMetadata>
{
    #region base reset

    /// <summary>
    /// Rows are keyed by acquireNumber as a string, so getMetadata finds a row by the count itself
    /// rather than by a separate ID.
    /// </summary>
    protected override string getKey(GainShieldMetadata pMetadata)
    {
        return pMetadata.acquireNumber.ToString();
    }

    #endregion

    #region static

    /// <summary>
    /// 根据记数次数，获取该配置原数据
    /// </summary>
    /// <param name="pCount"></param>
    /// <returns></returns>
    public static GainShieldMetadata getMetadata(int pCount)
    {
        // Returns null when the store is absent or no row has that count.
        GainShieldDataStore vStore = Singleton<DataManager>.Instance.getDataStore<GainShieldDataStore>();
        if (vStore != null)
        {
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pCount.ToString());
            if (vMetadata != null)
            {
                return vMetadata as GainShieldMetadata;
            }
        }
        return null;
    }

    #endregion
}

/// <summary>
/// 英雄升阶
/// </summary>
public class HeroQualityUpCostDataStore : BaseDataStore<HeroQualityUpCostMetadata>
{
    #region base reset
    protected override string getKey(HeroQualityUpCostMetadata pMetadata)
    {
        // heroQuality as a string is the key, so getMetadata looks up the cost row directly by
        // quality.
        return pMetadata.heroQuality.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 得到元数据
    /// </summary>
    /// <param name="quality">品阶</param>
    /// <returns></returns>
    public static HeroQualityUpCostMetadata getMetadata(int quality)
    {
        HeroQualityUpCostDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroQualityUpCostDataStore>();
        if (vStore != null)
        {
            // Returns null when the store is absent or that quality has no cost row.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(quality.ToString());
            if (vMetadata != null)
            {
                return vMetadata as HeroQualityUpCostMetadata;
            }
        }
        return null;
    }
    #endregion
}

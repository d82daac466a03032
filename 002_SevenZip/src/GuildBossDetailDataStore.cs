/// <summary>
/// 战队Boss
/// </summary>
public class GuildBossDetailDataStore : BaseDataStore<GuildBossDetailMetadata>
{
    #region base reset
    
    protected override string getKey(GuildBossDetailMetadata pMetadata)
    {
        // bossID is the key, so getDataByBossID can look rows up directly.
        return pMetadata.bossID.ToString();
    }
    #endregion

    #region static
    /// <summary>
    /// 根据BossID，获取Boss数据
    /// </summary>
    /// <param name="pBossID"></param>
    /// <returns></returns>
    public static GuildBossDetailMetadata getDataByBossID(int pBossID)
    {
        GuildBossDetailDataStore vStore = Singleton<DataManager>.Instance.getDataStore<GuildBossDetailDataStore>();
        if (vStore != null)
        {
            // Null when either the store or the boss row is missing.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pBossID.ToString());
            if (vMetadata != null)
            {
                return vMetadata as GuildBossDetailMetadata;
            }
        }
        return null;
    }
    /// <summary>
    /// 得到名字
    /// </summary>
    /// <param name="pMeta"></param>
    /// <returns></returns>
    public static string getName(GuildBossDetailMetadata pMeta)
    {
        // The numeric bossNameID is turned into a string and used as the localization key, so the
        // shown text comes from the localization table rather than from this row. pMeta must not
        // be null.
        return Localization.Get(pMeta.bossNameID.ToString());
    }
    /// <summary>
    /// 得到描述
    /// </summary>
    /// <param name="pMeta"></param>
    /// <returns></returns>
    public static string getDescription(GuildBossDetailMetadata pMeta)
    {
        // Follows the same pattern as getName, using bossDescriptionID as the localization key.
        return Localization.Get(pMeta.bossDescriptionID.ToString());
    }
    #endregion
}

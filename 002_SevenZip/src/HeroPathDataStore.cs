/// <summary>
/// 关卡的配置表
/// </summary>
public class HeroPathDataStore : BaseDataStore<HeroPathMetadata>
{
    #region base reset
    protected override string getKey(HeroPathMetadata pMetadata)
    {
        // Rows are keyed by modelID, so getDataByID expects a model ID even though its parameter
        // is named pPathID.
        return pMetadata.modelID.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 根据模型ＩＤ，得到移动路径
    /// </summary>
    /// <param name="pPathID">模型ＩＤ</param>
    /// <returns></returns>
    public static HeroPathMetadata getDataByID(int pPathID)
    {
        HeroPathDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroPathDataStore>();
        if (vStore != null)
        {
            // Null means either no store or no path row for that model.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pPathID.ToString());
            if (vMetadata != null)
            {
                return vMetadata as HeroPathMetadata;
            }
        }
        return null;
    }

    #endregion
}

/// <summary>
/// 新手引导
/// </summary>
public class GuideDataStore : BaseDataStore<GuideMetadata>
{
    #region base reset
    protected override string getKey(GuideMetadata pMetadata)
    {
        // guideID as a string is the key, matching the ToString conversion in GetGuideMetadata.
        return pMetadata.guideID.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 新手引导
    /// </summary>
    /// <param name="id">引导编号</param>
    /// <returns></returns>
    public static GuideMetadata GetGuideMetadata(int id)
    {
        GuideDataStore vStore = Singleton<DataManager>.Instance.getDataStore<GuideDataStore>();
        if (vStore != null)
        {
            // Null is returned both when the store is absent and when no guide has this number, so
            // callers must check.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(id.ToString());
            if (vMetadata != null)
            {
                return vMetadata as GuideMetadata;
            }
        }
        return null;
    }
    #endregion
}

/// <summary>
/// 英雄升星
/// </summary>
public class HeroStarUpCostDataStore : BaseDataStore<HeroStarUpCostMetadata>
{
    #region base reset
    
    protected override string getKey(HeroStarUpCostMetadata pMetadata)
    {
        // Color and star digits are concatenated into one key, so color 4 and star 1 give "41".
        return pMetadata.heroColour.ToString()+pMetadata.heroStar.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 得到某一英雄升星需要的碎片数目
    /// </summary>
    /// <param name="color">英雄颜色</param>
    /// <param name="star">英雄星级</param>
    /// <returns></returns>
    public static HeroStarUpCostMetadata getMetadata(int color, int star)
    {
        HeroStarUpCostDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroStarUpCostDataStore>();
        if (vStore != null)
        {
            // Joins its arguments the same way as getKey. Returns null when the store or the row
            // is missing.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(color.ToString()+star.ToString());
            if (vMetadata != null)
            {
                return vMetadata as HeroStarUpCostMetadata;
            }
        }
        return null;
    }
    #endregion
}

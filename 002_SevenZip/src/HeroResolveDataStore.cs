/*
 * Looks up hero star-up rows by color and star, which are joined into a single key.
 */
using UnityEngine;

/// <summary>
/// 英雄升星
/// </summary>
public class HeroResolveDataStore : BaseDataStore<HeroResolveMetadata>
{
    #region base reset
    
    protected override string getKey(HeroResolveMetadata pMetadata)
    {
        // The key joins the two numbers' digits: color 3 and star 2 give "32". getMetadata builds
        // the same string, so both must change together.
        return pMetadata.heroColour.ToString() + pMetadata.heroStar.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 得到某一英雄升星关系数据
    /// </summary>
    /// <param name="color">英雄颜色</param>
    /// <param name="star">英雄星级</param>
    /// <returns></returns>
    public static HeroResolveMetadata getMetadata(int color, int star)
    {
        HeroResolveDataStore vStore = Singleton<DataManager>.Instance.getDataStore<HeroResolveDataStore>();
        if (vStore != null)
        {
            // Null if the store or the color and star combination is missing.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(color.ToString()+star.ToString());
            if (vMetadata != null)
            {
                return vMetadata as HeroResolveMetadata;
            }
        }
        return null;
    }
    #endregion
}

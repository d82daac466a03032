/// <summary>
/// 商店道具
/// </summary>
public class GoodsDataStore : BaseDataStore<GoodsMetadata>
{
    #region base reset
    protected override string getKey(GoodsMetadata pMetadata)
    {
        // Rows are keyed by goodsID as a string, and getDataByGoodsID converts its int the same
        // way, so the two must stay in step.
        return pMetadata.goodsID.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 得到商店物品数据
    /// </summary>
    /// <param name="pGoodsID">商店物品ＩＤ</param>
    /// <returns></returns>
    public static GoodsMetadata getDataByGoodsID(int pGoodsID)
    {
        GoodsDataStore vStore = Singleton<DataManager>.Instance.getDataStore<GoodsDataStore>();
        if (vStore != null)
        {
            // Yields null when the store is missing or no goods row has that ID.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pGoodsID.ToString());
            if (vMetadata != null)
            {
                return vMetadata as GoodsMetadata;
            }
        }
        return null;
    }
    #endregion
}

/// <summary>
/// 点金次数
/// </summary>
public class GoldPointDataStore : BaseDataStore<GoldPointMetadata>
{
    #region base reset

    protected override string getKey(GoldPointMetadata pMetadata)
    {
        // Keyed by goldPointNumber, so getGoldPointMetadata uses the use count directly as the
        // key: times 3 reads the row whose goldPointNumber is 3.
        return pMetadata.goldPointNumber.ToString();
    }

    #endregion

    #region static

    /// <summary>
    /// 得到点金数据
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    public static GoldPointMetadata getGoldPointMetadata(int times)
    {
        GoldPointDataStore vStore = Singleton<DataManager>.Instance.getDataStore<GoldPointDataStore>();
        if (vStore != null)
        {
            // A null result means either there is no store or there is no row for that count.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(times.ToString());
            if (vMetadata != null)
            {
                return vMetadata as GoldPointMetadata;
            }
        }
        return null;
    }

    #endregion
}

/*
 * Looks up gift package rows by their iD and logs errors through Unity's Debug when a package
 * cannot be found.
 */
using UnityEngine;
/// <summary>
/// 礼包
/// </summary>
public class GiftPackageDataStore : BaseDataStore<GiftPackageMetadata>
{
    #region base reset
    /// <summary>
    /// The string form of iD is the key that getGiftPackageData rebuilds from its int argument.
    /// </summary>
    protected override string getKey(GiftPackageMetadata pMetadata)
    {
        return pMetadata.iD.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 得到某一礼包的数据
    /// </summary>
    /// <param name="tPkgId">礼包ＩＤ</param>
    /// <returns></returns>
    public static GiftPackageMetadata getGiftPackageData(int tPkgId)
    {
        GiftPackageDataStore vStore = Singleton<DataManager>.Instance.getDataStore<GiftPackageDataStore>();
        if (vStore != null)
        {
            //根据索引作为唯一请求鍵值
            BaseMetadata vMetadata = vStore.getMetadataWithKey(tPkgId.ToString());
            if (vMetadata != null)
            {
                return vMetadata as GiftPackageMetadata;
            }
            else
            {
                // A missing row logs twice, this message and then the one below, before returning
                // null; a missing store logs only the second message.
                Debug.LogError("Obj Null");
            }
        }
        Debug.LogError("GiftPackageMetadata Null!");
        return null;
    }
    #endregion
}

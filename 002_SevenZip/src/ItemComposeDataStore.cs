/*
 * Holds item compose recipes keyed by ropsSynthesisID and searches them by the itemID each recipe
 * produces. The lookup by recipe ID uses the key, while the item-based queries scan getAll in
 * order. One returns the first match, one tests whether any match exists, and one collects every
 * match.
 */
using System.Collections.Generic;
public class ItemComposeDataStore : BaseDataStore<ItemComposeMetadata>
{
    #region base reset
    protected override string getKey(ItemComposeMetadata pMetadata)
    {
        // ropsSynthesisID is the key, so only getDataByID can look rows up directly.
        return pMetadata.ropsSynthesisID.ToString();
    }
    #endregion

    #region static

    /// <summary>
    /// 根据ID查找道具配方
    /// </summary>
    /// <param name="composeID"></param>
    /// <returns></returns>
    public static ItemComposeMetadata getDataByID(int composeID)
    {
        ItemComposeDataStore vStore = Singleton<DataManager>.Instance.getDataStore<ItemComposeDataStore>();
        if (vStore != null)
        {
            // Null when either the store or the recipe row is missing.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(composeID.ToString());
            if (vMetadata != null)
            {
                return vMetadata as ItemComposeMetadata;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据道具ID查找道具配方
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public static ItemComposeMetadata getDataByItemId(int itemId)
    {
        ItemComposeDataStore vStore = Singleton<DataManager>.Instance.getDataStore<ItemComposeDataStore>();
        List<ItemComposeMetadata> vList = vStore.getAll();

        // Returns the first recipe in list order that produces itemId, or null when none does.
        // Later recipes for the same item are skipped; getComposeList returns them all.
        foreach (ItemComposeMetadata metaCompose in vList)
        {
            if (metaCompose.itemID == itemId)
            {
                return metaCompose;
            }
        }
        return null;
    }

    /// <summary>
    /// 是否包含道具id
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public static bool BContainItemId(int itemID)
    {
        ItemComposeDataStore vStore = Singleton<DataManager>.Instance.getDataStore<ItemComposeDataStore>();
        List<ItemComposeMetadata> vList = vStore.getAll();

        // Returns true as soon as any recipe produces itemID, and false after a full scan finds
        // none.
        foreach (ItemComposeMetadata metaCompose in vList)
        {
            if (metaCompose.itemID == itemID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取道具组成列表
    /// </summary>
    /// <param name="pItemId"></param>
    /// <returns></returns>
    public static List<ItemComposeMetadata> getComposeList(int pItemId)
    {
        // A new list is built on each call and is empty when no recipe matches.
        List<ItemComposeMetadata> vList = new List<ItemComposeMetadata>();

        ItemComposeDataStore vStore = Singleton<DataManager>.Instance.getDataStore<ItemComposeDataStore>();
        List<ItemComposeMetadata> vComposeList = vStore.getAll();

        // Every matching recipe is kept, in getAll order.
        foreach (ItemComposeMetadata metaCompose in vComposeList)
        {
            if (metaCompose.itemID == pItemId)
            {
                vList.Add(metaCompose);
            }
        }
        return vList;
    }
    #endregion
}

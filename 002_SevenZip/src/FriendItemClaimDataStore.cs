/*
 * Friend item claim records are keyed by itemID text. getDataById converts the item id to that key
 * and returns the record from DataManager's store, or null when the store or item is missing.
 */
using UnityEngine;

public class FriendItemClaimDataStore : BaseDataStore<FriendItemClaimMetadata>
{
    protected override string getKey(FriendItemClaimMetadata pMetadata)
    {
        return pMetadata.itemID.ToString();
    }

    public static FriendItemClaimMetadata getDataById(int pItemId)
    {
        FriendItemClaimDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<FriendItemClaimDataStore>();
        if (_dataStore != null)
        {
            object metaData = _dataStore.getMetadataWithKey(pItemId.ToString());
            if (metaData != null)
            {
                return metaData as FriendItemClaimMetadata;
            }
        }
        return null;
    }
}

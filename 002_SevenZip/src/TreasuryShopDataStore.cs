/// <summary>
/// Indexes treasury shop metadata by enterID string. The static lookup returns null when the store
/// or the entry is absent.
/// </summary>
public class TreasuryShopDataStore : BaseDataStore<TreasuryShopMetadata> {
	public TreasuryShopDataStore ()
	{
	}

	protected override string getKey (TreasuryShopMetadata pMetadata)
	{
		return pMetadata.enterID.ToString();
	}

	public static TreasuryShopMetadata getTreasuryShopMetadata(int pEnterId)
	{
		TreasuryShopDataStore store = Singleton<DataManager>.Instance.getDataStore<TreasuryShopDataStore>();
		if(store != null)
		{
			object meta = store.getMetadataWithKey(pEnterId.ToString());
			if(meta != null)
			{
				return meta as TreasuryShopMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// 帮派升级静态数据
/// </summary>
public class SocialityUpgradeDataStore : BaseDataStore<SocialityUpgradeMetadata>
{
	protected override string getKey(SocialityUpgradeMetadata pMetadata)
	{
		// The key is guildLv, so getDataById takes a guild level.
		return pMetadata.guildLv.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no row exists for that level.
	/// </summary>
	public static SocialityUpgradeMetadata getDataById(int nLevel)
	{
		SocialityUpgradeDataStore store = Singleton<DataManager>.Instance.getDataStore<SocialityUpgradeDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(nLevel.ToString());
			if(data != null)
			{
				return data as SocialityUpgradeMetadata;
			}
		}
		return null;
	}

	public static int getRegularItemID(SocialityUpgradeMetadata pMeta)
	{
		// Both helpers re-parse regularItemCost on every call. Value1 is returned as the item ID
		// and Value2 as the count.
		ResourceData item = ResourceData.FromString(pMeta.regularItemCost);
		return item.Value1;
	}

	
	public static int getRegularItemCount(SocialityUpgradeMetadata pMeta)
	{
		ResourceData item = ResourceData.FromString(pMeta.regularItemCost);
		return item.Value2;
	}
}

/// <summary>
/// 充值的静态数据
/// </summary>
public class RechargeDataStore : BaseDataStore<RechargeMetadata>
{

	protected override string getKey(RechargeMetadata pMetadata)
	{
		// Keyed by dealID, and an unknown deal gives null.
		return pMetadata.dealID.ToString();
	}

	public static RechargeMetadata getRechargeMetadata(int dealId)
	{
		RechargeDataStore store = Singleton<DataManager>.Instance.getDataStore<RechargeDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(dealId.ToString());
			if(data != null)
			{
				return data as RechargeMetadata;
			}
		}
		return null;
	}
}

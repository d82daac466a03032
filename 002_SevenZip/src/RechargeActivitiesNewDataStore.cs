/// <summary>
/// 充值活动礼包的静态数据
/// </summary>
public class RechargeActivitiesNewDataStore : BaseDataStore<RechargeActivitiesNewMetadata>
{
	
	protected override string getKey(RechargeActivitiesNewMetadata pMetadata)
	{
		// Keyed by activitiesId, and an unknown id gives null.
		return pMetadata.activitiesId.ToString();
	}
	
	public static RechargeActivitiesNewMetadata getDataByID(int pActivityID)
	{
		RechargeActivitiesNewDataStore store = Singleton<DataManager>.Instance.getDataStore<RechargeActivitiesNewDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pActivityID.ToString());
			if(data != null)
			{
				return data as RechargeActivitiesNewMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// 幸运奖励抽奖的静态数据
/// </summary>
public class RechargeLotteryDataStore : BaseDataStore<RechargeLotteryMetadata>
{
	
	protected override string getKey(RechargeLotteryMetadata pMetadata)
	{
		// Keyed by lotteryId, and an unknown id gives null.
		return pMetadata.lotteryId.ToString();
	}
	
	public static RechargeLotteryMetadata getDataByID(int pLotteryID)
	{
		RechargeLotteryDataStore store = Singleton<DataManager>.Instance.getDataStore<RechargeLotteryDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pLotteryID.ToString());
			if(data != null)
			{
				return data as RechargeLotteryMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// 帮派奖励静态数据
/// </summary>
public class SocialityLotteryDataStore : BaseDataStore<SocialityLotteryMetadata>
{
	protected override string getKey(SocialityLotteryMetadata pMetadata)
	{
		// Keyed by lotteryId, and an unknown id gives null.
		return pMetadata.lotteryId.ToString();
	}
	
	public static SocialityLotteryMetadata getDataById(int id)
	{
		SocialityLotteryDataStore store = Singleton<DataManager>.Instance.getDataStore<SocialityLotteryDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(id.ToString());
			if(data != null)
			{
				return data as SocialityLotteryMetadata;
			}
		}
		return null;
	}
}

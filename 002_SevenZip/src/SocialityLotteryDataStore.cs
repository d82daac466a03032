/// <summary>
/// 帮派奖励静态数据
/// </summary>
public class SocialityLotteryDataStore : BaseDataStore<SocialityLotteryMetadata>
{
	/// <summary>
	/// The key is lotteryId, not the separate iD field, so getDataById expects a lottery ID.
	/// </summary>
	protected override string getKey(SocialityLotteryMetadata pMetadata)
	{
		return pMetadata.lotteryId.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no row has that lottery ID.
	/// </summary>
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

/// <summary>
/// Guild lottery row tied to SocialityLotteryDataStore. guildLv, drawChance and rewardAmount are
/// plain ints read from the JSON.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data008484.json")]
[DataBaseClass(typeof(SocialityLotteryDataStore))]
public class SocialityLotteryMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("guildLv")]
	public int guildLv;
	[DataClassField("lotteryId")]
	public int lotteryId;
	[DataClassField("itemName")]
	public string itemName;
	[DataClassField("resource")]
	public string resource;
	[DataClassField("isBrodcast")]
	public int isBrodcast;
	[DataClassField("drawChance")]
	public int drawChance;
	[DataClassField("rewardAmount")]
	public int rewardAmount;
	public SocialityLotteryMetadata(){}
}

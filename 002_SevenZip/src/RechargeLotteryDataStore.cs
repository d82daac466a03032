/// <summary>
/// 幸运奖励抽奖的静态数据
/// </summary>
public class RechargeLotteryDataStore : BaseDataStore<RechargeLotteryMetadata>
{
	
	/// <summary>
	/// The key is lotteryId as decimal text, matching what getDataByID builds.
	/// </summary>
	protected override string getKey(RechargeLotteryMetadata pMetadata)
	{
		return pMetadata.lotteryId.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no row has that lottery ID.
	/// </summary>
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

/// <summary>
/// Lottery reward row tied to RechargeLotteryDataStore. drawChance and rewardAmount are plain
/// integers, and nothing here scales or checks them.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data007878.json")]
[DataBaseClass(typeof(RechargeLotteryDataStore))]
public class RechargeLotteryMetadata : BaseMetadata
{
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
	[DataClassField("itemNameID")]
	public int itemNameID;
	public RechargeLotteryMetadata(){}
}

/// <summary>
/// 充值活动礼包的静态数据
/// </summary>
public class RechargeActivitiesNewDataStore : BaseDataStore<RechargeActivitiesNewMetadata>
{
	
	/// <summary>
	/// The key is activitiesId as decimal text, the same form getDataByID builds from its argument.
	/// </summary>
	protected override string getKey(RechargeActivitiesNewMetadata pMetadata)
	{
		return pMetadata.activitiesId.ToString();
	}
	
	/// <summary>
	/// Returns null both when the store is not registered and when no row has that ID, so callers
	/// cannot tell the two apart.
	/// </summary>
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

/// <summary>
/// Row type for the gift-pack activity table: DataBaseClass ties it to
/// RechargeActivitiesNewDataStore and DataClass names its JSON asset.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data009696.json")]
[DataBaseClass(typeof(RechargeActivitiesNewDataStore))]
public class RechargeActivitiesNewMetadata : BaseMetadata
{
	[DataClassField("activitiesId")]
	public int activitiesId;
	[DataClassField("activitiesName")]
	public string activitiesName;
	[DataClassField("giftType")]
	public int giftType;
	[DataClassField("activitiesState")]
	public int activitiesState;
	[DataClassField("heroId")]
	public int heroId;
	[DataClassField("activitiesContent")]
	public int[] activitiesContent;
	[DataClassField("theActivityType")]
	public int theActivityType;
	/// <summary>
	/// activitiesStartTime stays raw text, and nothing here parses it.
	/// </summary>
	[DataClassField("activitiesStartTime")]
	public string activitiesStartTime;
	[DataClassField("activitiesDuration")]
	public int activitiesDuration;
	[DataClassField("avatarIndex")]
	public int avatarIndex;
	[DataClassField("sortIndex")]
	public int sortIndex;
	[DataClassField("activitiesNameID")]
	public int activitiesNameID;
	/// <summary>
	/// imagesId is a string field, unlike the integer IDs beside it.
	/// </summary>
	[DataClassField("imagesId")]
	public string imagesId;
	public RechargeActivitiesNewMetadata(){}
}

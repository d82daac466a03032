/// <summary>
/// 帮派捐助静态数据.
/// </summary>
public class SocialityDonateDataStore : BaseDataStore<SocialityDonateMetadata>
{
	/// <summary>
	/// The key is donateId as decimal text.
	/// </summary>
	protected override string getKey(SocialityDonateMetadata pMetadata)
	{
		return pMetadata.donateId.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no donate row matches.
	/// </summary>
	public static SocialityDonateMetadata getDataById(int nDonateId)
	{
		SocialityDonateDataStore store = Singleton<DataManager>.Instance.getDataStore<SocialityDonateDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(nDonateId.ToString());
			if(data != null)
			{
				return data as SocialityDonateMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// contributionList is a string array that is not parsed here, while contributionType, reward and
/// gold are plain ints.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data006767.json")]
[DataBaseClass(typeof(SocialityDonateDataStore))]
public class SocialityDonateMetadata : BaseMetadata
{
	[DataClassField("donateId")]
	public int donateId;
	[DataClassField("contributionList")]
	public string[] contributionList;
	[DataClassField("contributionType")]
	public int contributionType;
	[DataClassField("reward")]
	public int reward;
	[DataClassField("gold")]
	public int gold;
	public SocialityDonateMetadata(){}
}

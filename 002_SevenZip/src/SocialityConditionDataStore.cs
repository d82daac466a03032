/// <summary>
/// 帮派条件静态数据.
/// </summary>
public class SocialityConditionDataStore : BaseDataStore<SocialityConditionMetadata>
{
	/// <summary>
	/// The key is requireLv, so the lookup below takes a required level despite its parameter name.
	/// </summary>
	protected override string getKey(SocialityConditionMetadata pMetadata)
	{
		return pMetadata.requireLv.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no row has that level.
	/// </summary>
	public static SocialityConditionMetadata getDataById(int nDonateId)
	{
		SocialityConditionDataStore store = Singleton<DataManager>.Instance.getDataStore<SocialityConditionDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(nDonateId.ToString());
			if(data != null)
			{
				return data as SocialityConditionMetadata;
			}
		}
		return null;
	}

}

/// <summary>
/// Each row holds only requireLv.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data006868.json")]
[DataBaseClass(typeof(SocialityConditionDataStore))]
public class SocialityConditionMetadata : BaseMetadata
{
	[DataClassField("requireLv")]
	public int requireLv;
	public SocialityConditionMetadata(){}
}

/// <summary>
/// 普通每日商城商店的静态数据
/// </summary>
public class ShopClickDataStore : BaseDataStore<ShopClickMetadata>
{

	/// <summary>
	/// The key is iD, fed by the JSON key ID.
	/// </summary>
	protected override string getKey(ShopClickMetadata pMetadata)
	{
		return pMetadata.iD.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no row matches.
	/// </summary>
	public static ShopClickMetadata getShopMetaData(int id)
	{
		ShopClickDataStore store = Singleton<DataManager>.Instance.getDataStore<ShopClickDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(id.ToString());
			if(data != null)
			{
				return data as ShopClickMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// Click reward row tied to ShopClickDataStore. reward is a string array whose entries are not
/// parsed here.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003333.json")]
[DataBaseClass(typeof(ShopClickDataStore))]
public class ShopClickMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("ClickonTimes")]
	public int clickonTimes;
	[DataClassField("Reward")]
	public string[] reward;
	[DataClassField("Promptwords")]
	public string promptwords;
	[DataClassField("PromptwordsID")]
	public int promptwordsID;
	public ShopClickMetadata(){}
}

/// <summary>
/// 分享内容的静态数据
/// </summary>
public class ShareContentDataStore : BaseDataStore<ShareContentMetadata>
{

	/// <summary>
	/// The key is iD, fed by the JSON key ID.
	/// </summary>
	protected override string getKey(ShareContentMetadata pMetadata)
	{
		return pMetadata.iD.ToString();
	}

	/// <summary>
	/// Returns null when the store is missing or no row has that share content ID.
	/// </summary>
	public static ShareContentMetadata getDataByShareContentID(int pShareContentID)
	{
		ShareContentDataStore store = Singleton<DataManager>.Instance.getDataStore<ShareContentDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pShareContentID.ToString());
			if(data != null)
			{
				return data as ShareContentMetadata;
			}
		}
		return null;
	}

}

/// <summary>
/// Share text row tied to ShareContentDataStore. It holds the text and its localization ID side by
/// side.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data009090.json")]
[DataBaseClass(typeof(ShareContentDataStore))]
public class ShareContentMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("sharePlatform")]
	public int sharePlatform;
	[DataClassField("shareType")]
	public int shareType;
	[DataClassField("shareText")]
	public string shareText;
	[DataClassField("shareTextID")]
	public int shareTextID;
	public ShareContentMetadata(){}
}

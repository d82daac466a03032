/// <summary>
/// 商店的静态数据
/// </summary>
public class ShopDataStore : BaseDataStore<ShopMetadata>
{

	/// <summary>
	/// The key is shopID as decimal text.
	/// </summary>
	protected override string getKey(ShopMetadata pMetadata)
	{
		return pMetadata.shopID.ToString();
	}

	/// <summary>
	/// Returns null when the store is missing or no shop has that ID.
	/// </summary>
	public static ShopMetadata getShopMetaData(int tShopId)
	{
		ShopDataStore store = Singleton<DataManager>.Instance.getDataStore<ShopDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(tShopId.ToString());
			if(data != null)
			{
				return data as ShopMetadata;
			}
		}
		return null;
	}

	public static string getCostResStrByType(int tResourceType)
	{
		// Starts from the "Coin" text. Gold keeps it, and so does any type not listed below.
		string pRet = Localization.Get("Coin");
		// The int is cast to ResourceType. Diamond, Honour and Contribution swap in their own
		// localization keys, and Contribution uses "GroupContribute".
		switch((ResourceType)tResourceType)
		{
		case ResourceType.Gold:
			break;
		case ResourceType.Diamond:
			pRet = Localization.Get("Diamond");
			break;
		case ResourceType.Honour:
			pRet = Localization.Get("Honour");
			break;
		case ResourceType.Contribution:
			pRet = Localization.Get("GroupContribute");
			break;
		}
		return pRet;
	}



}

/// <summary>
/// Shop row tied to ShopDataStore. moneyType holds a resource type number that getCostResStrByType
/// can turn into display text.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data001010.json")]
[DataBaseClass(typeof(ShopDataStore))]
public class ShopMetadata : BaseMetadata
{
	[DataClassField("shopID")]
	public int shopID;
	[DataClassField("shopName")]
	public string shopName;
	[DataClassField("shopNameIcon")]
	public string shopNameIcon;
	[DataClassField("shopDescription")]
	public string shopDescription;
	[DataClassField("shopDescriptionID")]
	public int shopDescriptionID;
	[DataClassField("shopList")]
	public int[] shopList;
	[DataClassField("shopNumber")]
	public int shopNumber;
	[DataClassField("dialogueID")]
	public int[] dialogueID;
	[DataClassField("refreshTime")]
	public int[] refreshTime;
	[DataClassField("moneyType")]
	public int moneyType;
	[DataClassField("refreshMoneyNumber")]
	public int refreshMoneyNumber;
	[DataClassField("openVipLevel")]
	public int openVipLevel;
	/// <summary>
	/// The JSON key openPalyerLevel feeds a field with the same spelling.
	/// </summary>
	[DataClassField("openPalyerLevel")]
	public int openPalyerLevel;
	[DataClassField("openGuildStage")]
	public int openGuildStage;
	[DataClassField("openProbability")]
	public int openProbability;
	[DataClassField("vipLevel")]
	public int vipLevel;
	[DataClassField("shopNameID")]
	public int shopNameID;
	public ShopMetadata(){}
}

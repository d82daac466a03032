/// <summary>
/// 商店的静态数据
/// </summary>
public class ShopDataStore : BaseDataStore<ShopMetadata>
{

	protected override string getKey(ShopMetadata pMetadata)
	{
		return pMetadata.shopID.ToString();
	}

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
		// Gold and any type not listed show the "Coin" text.
		string pRet = Localization.Get("Coin");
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

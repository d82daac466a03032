/// <summary>
/// 普通每日商城商店的静态数据
/// </summary>
public class ShopClickDataStore : BaseDataStore<ShopClickMetadata>
{

	protected override string getKey(ShopClickMetadata pMetadata)
	{
		// Keyed by iD, and an unknown id gives null.
		return pMetadata.iD.ToString();
	}
	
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

/// <summary>
/// Indexes weekly goods metadata by packID string. The static lookup returns null when the store or
/// pack entry is absent.
/// </summary>
public class WeekGoodsDataStore : BaseDataStore<WeekGoodsMetadata> {
	public WeekGoodsDataStore (){

	}

	protected override string getKey (WeekGoodsMetadata pMetadata)
	{
		return pMetadata.packID.ToString();
	}

	public static WeekGoodsMetadata getMetadata(int pPackId)
	{
		WeekGoodsDataStore store = Singleton<DataManager>.Instance.getDataStore<WeekGoodsDataStore>();
		if(store != null)
		{
			object meta = store.getMetadataWithKey(pPackId.ToString());
			if(meta != null)
			{
				return meta as WeekGoodsMetadata;
			}				
		}
		return null;
	}
}

/// <summary>
/// 英雄试炼常量的静态数据
/// </summary>
public class RelicDataConfigDataStore : BaseDataStore<RelicDataConfigMetadata>
{
	private static RelicDataConfigMetadata constMeta = null;

	protected override string getKey(RelicDataConfigMetadata pMetadata)
	{
		return pMetadata.iD.ToString();
	}
	
	public static RelicDataConfigMetadata getData()
	{
		// The record is cached on the first success, so later changes to the table are not seen.
		if(constMeta != null)
		{
			return constMeta;
		}
		RelicDataConfigDataStore store = Singleton<DataManager>.Instance.getDataStore<RelicDataConfigDataStore>();
		if(store != null)
		{
			// Only the row with key "1" is ever read.
			object data = store.getMetadataWithKey("1");
			if(data != null)
			{
				constMeta = data as RelicDataConfigMetadata;
			}
		}
		return constMeta;
	}
}

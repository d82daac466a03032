/// <summary>
/// 符文静态表类
/// </summary>
public class RuneDataStore : BaseDataStore<RuneMetadata>
{

	protected override string getKey(RuneMetadata pMetadata)
	{
		// Keyed by runeID, and an unknown rune gives null.
		return pMetadata.runeID.ToString();
	}

	public static RuneMetadata getDataByRuneID(int pRuneID)
	{
		RuneDataStore store = Singleton<DataManager>.Instance.getDataStore<RuneDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pRuneID.ToString());
			if(data != null)
			{
				return data as RuneMetadata;
			}
		}
		return null;
	}

}

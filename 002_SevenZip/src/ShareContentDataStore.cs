/// <summary>
/// 分享内容的静态数据
/// </summary>
public class ShareContentDataStore : BaseDataStore<ShareContentMetadata>
{

	protected override string getKey(ShareContentMetadata pMetadata)
	{
		// Keyed by iD, and an unknown id gives null.
		return pMetadata.iD.ToString();
	}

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

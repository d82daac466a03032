/// <summary>
/// 帮派捐助静态数据.
/// </summary>
public class SocialityDonateDataStore : BaseDataStore<SocialityDonateMetadata>
{
	protected override string getKey(SocialityDonateMetadata pMetadata)
	{
		// Keyed by donateId, and an unknown id gives null.
		return pMetadata.donateId.ToString();
	}
	
	public static SocialityDonateMetadata getDataById(int nDonateId)
	{
		SocialityDonateDataStore store = Singleton<DataManager>.Instance.getDataStore<SocialityDonateDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(nDonateId.ToString());
			if(data != null)
			{
				return data as SocialityDonateMetadata;
			}
		}
		return null;
	}
}

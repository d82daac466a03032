/// <summary>
/// 帮派科技原型静态数据.
/// </summary>
public class SocialityTechPrototypeDataStore : BaseDataStore<SocialityTechPrototypeMetadata>
{
	protected override string getKey(SocialityTechPrototypeMetadata pMetadata)
	{
		// Keyed by techPrototype, and an unknown id gives null.
		return pMetadata.techPrototype.ToString();
	}
	
	public static SocialityTechPrototypeMetadata getDataById(int nDonateId)
	{
		SocialityTechPrototypeDataStore store = Singleton<DataManager>.Instance.getDataStore<SocialityTechPrototypeDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(nDonateId.ToString());
			if(data != null)
			{
				return data as SocialityTechPrototypeMetadata;
			}
		}
		return null;
	}
}

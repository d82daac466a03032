/// <summary>
/// 技能原型的静态数据
/// </summary>
public class SkillPrototypeDataStore : BaseDataStore<SkillPrototypeMetadata>
{

	protected override string getKey(SkillPrototypeMetadata pMetadata)
	{
		// Keyed by skillPrototype, and an unknown id gives null.
		return pMetadata.skillPrototype.ToString();
	}
	
	public static SkillPrototypeMetadata getDataByID(int pDataId)
	{
		SkillPrototypeDataStore store = Singleton<DataManager>.Instance.getDataStore<SkillPrototypeDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pDataId.ToString());
			if(data != null)
			{
				return data as SkillPrototypeMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// 技能静态数据
/// </summary>
public class SkillDataStore : BaseDataStore<SkillMetadata>
{

	protected override string getKey(SkillMetadata pMetadata)
	{
		// The key is the prototype id followed by the level as text, e.g. 12 and 3 give "123".
		return pMetadata.skillPhototypeID.ToString() + pMetadata.skillLevel.ToString();
	}
	
	public static SkillMetadata getDataByLevelAndPrototypeID(int pLevel, int pPrototypeID)
	{
		SkillDataStore store = Singleton<DataManager>.Instance.getDataStore<SkillDataStore>();
		if(store != null)
		{
			// The parts must go in the same order as getKey: prototype first, then level.
			object data = store.getMetadataWithKey(pPrototypeID.ToString() + pLevel.ToString());
			if(data != null)
			{
				return data as SkillMetadata;
			}
		}
		return null;
	}
}

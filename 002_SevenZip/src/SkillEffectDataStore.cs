/// <summary>
/// 技能效果静态数据
/// </summary>
public class SkillEffectDataStore : BaseDataStore<SkillEffectMetadata>
{

	protected override string getKey(SkillEffectMetadata pMetadata)
	{
		// Keyed by effectID, and an unknown id gives null.
		return pMetadata.effectID.ToString();
	}
	
	public static SkillEffectMetadata getDataBySkillEffectID(int pSkillEffectId)
	{
		SkillEffectDataStore store = Singleton<DataManager>.Instance.getDataStore<SkillEffectDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pSkillEffectId.ToString());
			if(data != null)
			{
				return data as SkillEffectMetadata;
			}
		}
		return null;
	}
}

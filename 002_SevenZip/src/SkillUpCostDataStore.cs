/// <summary>
/// 技能升级费用的静态数据
/// </summary>
public class SkillUpCostDataStore : BaseDataStore<SkillUpCostMetadata>
{

	/// <summary>
	/// The key is skillLevel, so there is one cost row per level for all skills.
	/// </summary>
	protected override string getKey(SkillUpCostMetadata pMetadata)
	{
		return pMetadata.skillLevel.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no row exists for that level.
	/// </summary>
	public static SkillUpCostMetadata getSkillUpCostMetadata(int skillLevel)
	{
		SkillUpCostDataStore store = Singleton<DataManager>.Instance.getDataStore<SkillUpCostDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(skillLevel.ToString());
			if(data != null)
			{
				return data as SkillUpCostMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// costItemID and costItemNumber are separate int arrays, and nothing here checks that their
/// lengths match.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data001818.json")]
[DataBaseClass(typeof(SkillUpCostDataStore))]
public class SkillUpCostMetadata : BaseMetadata
{
	[DataClassField("skillLevel")]
	public int skillLevel;
	[DataClassField("goldCost")]
	public int goldCost;
	[DataClassField("costItemID")]
	public int[] costItemID;
	[DataClassField("costItemNumber")]
	public int[] costItemNumber;
	public SkillUpCostMetadata(){}
}

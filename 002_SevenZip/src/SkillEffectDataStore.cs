/// <summary>
/// 技能效果静态数据
/// </summary>
public class SkillEffectDataStore : BaseDataStore<SkillEffectMetadata>
{

	/// <summary>
	/// The key is effectID as decimal text.
	/// </summary>
	protected override string getKey(SkillEffectMetadata pMetadata)
	{
		return pMetadata.effectID.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no effect has that ID.
	/// </summary>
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

/// <summary>
/// Skill effect row tied to SkillEffectDataStore. relativeAttributeFactor and delay are the only
/// floats. Text fields such as effectFloatText sit beside their integer ...ID fields.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data000303.json")]
[DataBaseClass(typeof(SkillEffectDataStore))]
public class SkillEffectMetadata : BaseMetadata
{
	[DataClassField("effectID")]
	public int effectID;
	[DataClassField("description")]
	public string description;
	[DataClassField("effectTarget")]
	public int effectTarget;
	[DataClassField("type")]
	public int type;
	[DataClassField("effectValue")]
	public int effectValue;
	[DataClassField("relativeAttributeID")]
	public int relativeAttributeID;
	[DataClassField("relativeAttributeFactor")]
	public float relativeAttributeFactor;
	[DataClassField("effectAttributeSource")]
	public int effectAttributeSource;
	[DataClassField("delay")]
	public float delay;
	[DataClassField("activeType")]
	public int activeType;
	[DataClassField("activeValue")]
	public int activeValue;
	[DataClassField("breakChance")]
	public int breakChance;
	[DataClassField("effectPrefab")]
	public int effectPrefab;
	[DataClassField("effectFloatText")]
	public string effectFloatText;
	[DataClassField("effectFloatTextID")]
	public int effectFloatTextID;
	[DataClassField("effectFloatColour")]
	public int effectFloatColour;
	public SkillEffectMetadata(){}
}

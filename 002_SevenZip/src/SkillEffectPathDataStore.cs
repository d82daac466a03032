/// <summary>
/// 技能效果路径的静态数据
/// </summary>
public class SkillEffectPathDataStore : BaseDataStore<SkillEffectPathMetadata>
{

	/// <summary>
	/// The key comes from effectPathID, read from the JSON key EffectPathID.
	/// </summary>
	protected override string getKey(SkillEffectPathMetadata pMetadata)
	{
		return pMetadata.effectPathID.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no row matches.
	/// </summary>
	public static SkillEffectPathMetadata getDataByID(int pPathID)
	{
		SkillEffectPathDataStore store = Singleton<DataManager>.Instance.getDataStore<SkillEffectPathDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pPathID.ToString());
			if(data != null)
			{
				return data as SkillEffectPathMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// Each row pairs an ID with a description and an effectPath string.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003838.json")]
[DataBaseClass(typeof(SkillEffectPathDataStore))]
public class SkillEffectPathMetadata : BaseMetadata
{
	[DataClassField("EffectPathID")]
	public int effectPathID;
	[DataClassField("EffectDescription")]
	public string effectDescription;
	[DataClassField("EffectPath")]
	public string effectPath;
	public SkillEffectPathMetadata(){}
}

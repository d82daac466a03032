/// <summary>
/// 技能路径的静态数据
/// </summary>
public class SkillPathDataStore : BaseDataStore<SkillPathMetadata>
{

	/// <summary>
	/// The key is skillPathID as decimal text.
	/// </summary>
	protected override string getKey(SkillPathMetadata pMetadata)
	{
		return pMetadata.skillPathID.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no row matches.
	/// </summary>
	public static SkillPathMetadata getDataByID(int pPathID)
	{
		SkillPathDataStore store = Singleton<DataManager>.Instance.getDataStore<SkillPathDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pPathID.ToString());
			if(data != null)
			{
				return data as SkillPathMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// Each row pairs an ID with a skillPath string, and the JSON key skilltDescription is kept with
/// that spelling.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003737.json")]
[DataBaseClass(typeof(SkillPathDataStore))]
public class SkillPathMetadata : BaseMetadata
{
	[DataClassField("skillPathID")]
	public int skillPathID;
	[DataClassField("skilltDescription")]
	public string skilltDescription;
	[DataClassField("skillPath")]
	public string skillPath;
	public SkillPathMetadata(){}
}

/// <summary>
/// 技能原型的静态数据
/// </summary>
public class SkillPrototypeDataStore : BaseDataStore<SkillPrototypeMetadata>
{

	/// <summary>
	/// The key is skillPrototype as decimal text.
	/// </summary>
	protected override string getKey(SkillPrototypeMetadata pMetadata)
	{
		return pMetadata.skillPrototype.ToString();
	}
	
	/// <summary>
	/// Returns null when the store is missing or no prototype matches.
	/// </summary>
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

/// <summary>
/// Prototype row tied to SkillPrototypeDataStore. Its skillPathID field holds a number of the kind
/// SkillPathDataStore keys its rows by, and skillLevelMax is a plain int.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003131.json")]
[DataBaseClass(typeof(SkillPrototypeDataStore))]
public class SkillPrototypeMetadata : BaseMetadata
{
	[DataClassField("skillPrototype")]
	public int skillPrototype;
	[DataClassField("skillNameID")]
	public int skillNameID;
	[DataClassField("skillName")]
	public string skillName;
	[DataClassField("skillDescriptionID")]
	public int skillDescriptionID;
	[DataClassField("skillDescription")]
	public string skillDescription;
	[DataClassField("skillColour")]
	public int skillColour;
	[DataClassField("skillLevelMax")]
	public int skillLevelMax;
	[DataClassField("skillIcon")]
	public string skillIcon;
	[DataClassField("ifSkillMovement")]
	public int ifSkillMovement;
	[DataClassField("skillPathID")]
	public int skillPathID;
	public SkillPrototypeMetadata(){}
}

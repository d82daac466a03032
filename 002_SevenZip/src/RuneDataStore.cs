/// <summary>
/// 符文静态表类
/// </summary>
public class RuneDataStore : BaseDataStore<RuneMetadata>
{

	/// <summary>
	/// The key is runeID as decimal text.
	/// </summary>
	protected override string getKey(RuneMetadata pMetadata)
	{
		return pMetadata.runeID.ToString();
	}

	/// <summary>
	/// Returns null when the store is missing or no rune has that ID.
	/// </summary>
	public static RuneMetadata getDataByRuneID(int pRuneID)
	{
		RuneDataStore store = Singleton<DataManager>.Instance.getDataStore<RuneDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pRuneID.ToString());
			if(data != null)
			{
				return data as RuneMetadata;
			}
		}
		return null;
	}

}

/// <summary>
/// Rune row tied to RuneDataStore. Its JSON keys are capitalised, such as RuneID, while the fields
/// are lower camel case, and the mapping goes through DataClassField.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data008383.json")]
[DataBaseClass(typeof(RuneDataStore))]
public class RuneMetadata : BaseMetadata
{
	[DataClassField("RuneID")]
	public int runeID;
	[DataClassField("RuneName")]
	public string runeName;
	[DataClassField("RuneNameID")]
	public int runeNameID;
	[DataClassField("RuneDescription")]
	public string runeDescription;
	[DataClassField("RuneDescriptionID")]
	public int runeDescriptionID;
	[DataClassField("RuneHeroID")]
	public int runeHeroID;
	[DataClassField("RuneSkillList")]
	public int[] runeSkillList;
	/// <summary>
	/// The JSON key Runelevel feeds runelevel, with a lower-case l in both.
	/// </summary>
	[DataClassField("Runelevel")]
	public int runelevel;
	[DataClassField("RuneType")]
	public int runeType;
	public RuneMetadata(){}
}

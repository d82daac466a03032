/// <summary>
/// 帮派科技原型静态数据.
/// </summary>
public class SocialityTechPrototypeDataStore : BaseDataStore<SocialityTechPrototypeMetadata>
{
	/// <summary>
	/// The key is techPrototype, not the separate iD field.
	/// </summary>
	protected override string getKey(SocialityTechPrototypeMetadata pMetadata)
	{
		return pMetadata.techPrototype.ToString();
	}
	
	/// <summary>
	/// Takes a prototype number despite the parameter name, and returns null when the store or row
	/// is missing.
	/// </summary>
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

/// <summary>
/// techUnlockLimit holds string entries that bSatifyUnLock parses one by one with
/// ResourceData.FromString.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data008989.json")]
[DataBaseClass(typeof(SocialityTechPrototypeDataStore))]
public class SocialityTechPrototypeMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("techPrototype")]
	public int techPrototype;
	[DataClassField("techName")]
	public string techName;
	[DataClassField("techlNameID")]
	public int techlNameID;
	[DataClassField("techIcon")]
	public string techIcon;
	[DataClassField("techUnLtGLevel")]
	public int techUnLtGLevel;
	[DataClassField("techUnlockLimit")]
	public string[] techUnlockLimit;
	[DataClassField("techMaxLevel")]
	public int techMaxLevel;
	[DataClassField("techArea")]
	public int[] techArea;
	public SocialityTechPrototypeMetadata(){}
}

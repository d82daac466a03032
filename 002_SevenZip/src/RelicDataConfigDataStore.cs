/// <summary>
/// 英雄试炼常量的静态数据
/// </summary>
public class RelicDataConfigDataStore : BaseDataStore<RelicDataConfigMetadata>
{
	/// <summary>
	/// Holds the single config row after the first successful lookup. Nothing here resets it, so
	/// every later call returns that same object.
	/// </summary>
	private static RelicDataConfigMetadata constMeta = null;

	protected override string getKey(RelicDataConfigMetadata pMetadata)
	{
		return pMetadata.iD.ToString();
	}
	
	/// <summary>
	/// Always reads key "1", whatever is loaded. If the store or row is missing, null is returned
	/// and nothing is cached, so the next call tries again.
	/// </summary>
	public static RelicDataConfigMetadata getData()
	{
		if(constMeta != null)
		{
			return constMeta;
		}
		RelicDataConfigDataStore store = Singleton<DataManager>.Instance.getDataStore<RelicDataConfigDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey("1");
			if(data != null)
			{
				constMeta = data as RelicDataConfigMetadata;
			}
		}
		return constMeta;
	}
}

[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data006666.json")]
[DataBaseClass(typeof(RelicDataConfigDataStore))]
public class RelicDataConfigMetadata : BaseMetadata
{
	/// <summary>
	/// The JSON key ID feeds iD, which getKey turns into the row key. The config row therefore
	/// needs ID 1 for getData to find it.
	/// </summary>
	[DataClassField("ID")]
	public int iD;
	[DataClassField("costHonour")]
	public int costHonour;
	[DataClassField("reviveCooldown")]
	public int reviveCooldown;
	/// <summary>
	/// conReliveBattlePoint is the one float in this row, and the other scalars are ints.
	/// </summary>
	[DataClassField("conReliveBattlePoint")]
	public float conReliveBattlePoint;
	[DataClassField("conDiamond")]
	public int conDiamond;
	[DataClassField("conGold")]
	public int conGold;
	[DataClassField("recoveryHp")]
	public int recoveryHp;
	[DataClassField("recoveryMp")]
	public int recoveryMp;
	/// <summary>
	/// Eight battlefield IDs are kept as separate numbered fields rather than an array.
	/// </summary>
	[DataClassField("Battalfield1ID")]
	public int battalfield1ID;
	[DataClassField("Battalfield2ID")]
	public int battalfield2ID;
	[DataClassField("Battalfield3ID")]
	public int battalfield3ID;
	[DataClassField("Battalfield4ID")]
	public int battalfield4ID;
	[DataClassField("Battalfield5ID")]
	public int battalfield5ID;
	[DataClassField("Battalfield6ID")]
	public int battalfield6ID;
	[DataClassField("Battalfield7ID")]
	public int battalfield7ID;
	[DataClassField("Battalfield8ID")]
	public int battalfield8ID;
	[DataClassField("killDefenderWinNumber")]
	public int killDefenderWinNumber;
	[DataClassField("battalFieldSurplusHp")]
	public int[] battalFieldSurplusHp;
	[DataClassField("bossKillNumber")]
	public int bossKillNumber;
	[DataClassField("defenderKillWinNumber")]
	public int defenderKillWinNumber;
	public RelicDataConfigMetadata(){}
}

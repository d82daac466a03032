/// <summary>
/// 英雄试炼怪物阵容的静态数据
/// </summary>
public class RelicMonsterGroupDataStore : BaseDataStore<RelicMonsterGroupMetadata>
{

	/// <summary>
	/// Rows are keyed by monsterID, so getDataByID expects that value as its argument.
	/// </summary>
	protected override string getKey(RelicMonsterGroupMetadata pMetadata)
	{
		return pMetadata.monsterID.ToString();
	}

	/// <summary>
	/// Returns null when the store is missing or no row has that monster ID.
	/// </summary>
	public static RelicMonsterGroupMetadata getDataByID(int pMonsterID)
	{
		RelicMonsterGroupDataStore store = Singleton<DataManager>.Instance.getDataStore<RelicMonsterGroupDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pMonsterID.ToString());
			if(data != null)
			{
				return data as RelicMonsterGroupMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// Monster lineup row tied to RelicMonsterGroupDataStore by DataBaseClass. Each field reads the
/// JSON key named in its DataClassField.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data005858.json")]
[DataBaseClass(typeof(RelicMonsterGroupDataStore))]
public class RelicMonsterGroupMetadata : BaseMetadata
{
	[DataClassField("monsterID")]
	public int monsterID;
	[DataClassField("monsterType")]
	public int monsterType;
	/// <summary>
	/// The monster and boss lists are int arrays, each with its own separate amount field. The drop
	/// and buff lists are also int arrays, and nothing here checks their lengths against each
	/// other.
	/// </summary>
	[DataClassField("defenceMonsterList")]
	public int[] defenceMonsterList;
	[DataClassField("defenceMonsterAmount")]
	public int defenceMonsterAmount;
	[DataClassField("defenceBossList")]
	public int[] defenceBossList;
	[DataClassField("defenceBossAmount")]
	public int defenceBossAmount;
	[DataClassField("monsterBuffList")]
	public int[] monsterBuffList;
	[DataClassField("bossBuffList")]
	public int[] bossBuffList;
	[DataClassField("dropList")]
	public int[] dropList;
	[DataClassField("dropRateList")]
	public int[] dropRateList;
	[DataClassField("dropRuneList")]
	public int[] dropRuneList;
	[DataClassField("dropRuneRate")]
	public int[] dropRuneRate;
	[DataClassField("monsterName")]
	public string monsterName;
	[DataClassField("monsterNameID")]
	public int monsterNameID;
	[DataClassField("monsterInfo")]
	public int[] monsterInfo;
	[DataClassField("power")]
	public int power;
	[DataClassField("teamLevel")]
	public int teamLevel;
	public RelicMonsterGroupMetadata(){}
}

/// <summary>
/// 运势战常量的静态数据.
/// </summary>
public class ScoreBattleConstDataStore : BaseDataStore<ScoreBattleConstMetadata>
{
	/// <summary>
	/// Caches the first row fetched successfully. Nothing here clears it.
	/// </summary>
	private static ScoreBattleConstMetadata constMeta = null;

	protected override string getKey(ScoreBattleConstMetadata pMetadata)
	{
		return pMetadata.iD.ToString();
	}
	
	/// <summary>
	/// Once a lookup succeeds, every later call returns that cached row whatever ID is passed.
	/// Calling 1 and then 2 returns row 1 both times. A failed lookup leaves the cache null, so the
	/// next call tries again.
	/// </summary>
	public static ScoreBattleConstMetadata getDataByID(int nDonateId)
	{
		if(constMeta != null)
		{
			return constMeta;
		}
		ScoreBattleConstDataStore store = Singleton<DataManager>.Instance.getDataStore<ScoreBattleConstDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(nDonateId.ToString());
			if(data != null)
			{
				constMeta = data as ScoreBattleConstMetadata;
			}
		}
		return constMeta;
	}

	/// <summary>
	/// Fetches row 1. If another ID was fetched successfully earlier, the cached row comes back
	/// instead.
	/// </summary>
	public static ScoreBattleConstMetadata getDefault()
	{
		return getDataByID(1);
	}

}

/// <summary>
/// Constant row tied to ScoreBattleConstDataStore. The JSON keys mix cases, with Parameter1
/// capitalised and parameter2 onward lower case, and each field follows its own DataClassField
/// string.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data009797.json")]
[DataBaseClass(typeof(ScoreBattleConstDataStore))]
public class ScoreBattleConstMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("Parameter1")]
	public int parameter1;
	[DataClassField("parameter2")]
	public int parameter2;
	[DataClassField("parameter3")]
	public int parameter3;
	[DataClassField("parameter4")]
	public int parameter4;
	/// <summary>
	/// parameter5 to parameter7 and parameter20 to parameter25 are floats, and the rest are ints.
	/// </summary>
	[DataClassField("parameter5")]
	public float parameter5;
	[DataClassField("parameter6")]
	public float parameter6;
	[DataClassField("parameter7")]
	public float parameter7;
	[DataClassField("parameter8")]
	public int parameter8;
	[DataClassField("parameter9")]
	public int parameter9;
	[DataClassField("parameter10")]
	public int parameter10;
	[DataClassField("parameter11")]
	public int parameter11;
	[DataClassField("parameter12")]
	public int parameter12;
	[DataClassField("parameter13")]
	public int parameter13;
	[DataClassField("parameter14")]
	public int parameter14;
	[DataClassField("parameter15")]
	public int parameter15;
	[DataClassField("parameter16")]
	public int parameter16;
	[DataClassField("parameter17")]
	public int parameter17;
	[DataClassField("parameter18")]
	public int parameter18;
	[DataClassField("parameter19")]
	public int parameter19;
	[DataClassField("parameter20")]
	public float parameter20;
	[DataClassField("parameter21")]
	public float parameter21;
	[DataClassField("parameter22")]
	public float parameter22;
	[DataClassField("parameter23")]
	public float parameter23;
	[DataClassField("parameter24")]
	public float parameter24;
	[DataClassField("parameter25")]
	public float parameter25;
	/// <summary>
	/// Coordinates come as separate X and Y int arrays for each map.
	/// </summary>
	[DataClassField("coordXmap1")]
	public int[] coordXmap1;
	[DataClassField("coordYmap1")]
	public int[] coordYmap1;
	[DataClassField("coordXmap2")]
	public int[] coordXmap2;
	[DataClassField("coordYmap2")]
	public int[] coordYmap2;
	public ScoreBattleConstMetadata(){}
}

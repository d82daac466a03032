/// <summary>
/// 遗迹场地的静态数据
/// </summary>
public class RelicBattleFieldDataStore : BaseDataStore<RelicBattleFieldMetadata>
{

	protected override string getKey(RelicBattleFieldMetadata pMetadata)
	{
		// The key comes from battalfieldID, spelled as in its JSON key.
		return pMetadata.battalfieldID.ToString();
	}

	/// <summary>
	/// Returns null when the store or the row is missing.
	/// </summary>
	public static RelicBattleFieldMetadata getDataByID(int pBattleFieldId)
	{
		RelicBattleFieldDataStore store = Singleton<DataManager>.Instance.getDataStore<RelicBattleFieldDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pBattleFieldId.ToString());
			if(data != null)
			{
				return data as RelicBattleFieldMetadata;
			}
		}
		return null;
	}

	/// <summary>
	/// Looks up by battlefield ID despite the parameter name. It returns that row's sceneID, or 1
	/// when no row exists, so a missing row is never reported to the caller.
	/// </summary>
	public static int getSceneId(int towerId)
	{
		RelicBattleFieldMetadata data = getDataByID(towerId);
		if(data != null)
		{
			return data.sceneID;
		}
		return 1;
	}

}

/// <summary>
/// Battlefield row tied to RelicBattleFieldDataStore by DataBaseClass.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data005757.json")]
[DataBaseClass(typeof(RelicBattleFieldDataStore))]
public class RelicBattleFieldMetadata : BaseMetadata
{
	[DataClassField("battalfieldID")]
	public int battalfieldID;
	[DataClassField("battalfieldName")]
	public string battalfieldName;
	[DataClassField("battalfieldNameID")]
	public int battalfieldNameID;
	[DataClassField("battalfieldDescription")]
	public string battalfieldDescription;
	[DataClassField("battalfieldDescriptionID")]
	public int battalfieldDescriptionID;
	[DataClassField("iconX")]
	public int iconX;
	[DataClassField("iconY")]
	public int iconY;
	[DataClassField("teamLimit")]
	public int teamLimit;
	[DataClassField("pvpRate")]
	public int pvpRate;
	[DataClassField("towerArmy")]
	public int[] towerArmy;
	[DataClassField("towerHP")]
	public int towerHP;
	[DataClassField("towerHPDown")]
	public int towerHPDown;
	[DataClassField("zoneType")]
	public int zoneType;
	[DataClassField("subZoneType")]
	public int subZoneType;
	[DataClassField("zoneCamp")]
	public int zoneCamp;
	/// <summary>
	/// The JSON key SceneID feeds the lower-case field sceneID that getSceneId reads.
	/// </summary>
	[DataClassField("SceneID")]
	public int sceneID;
	public RelicBattleFieldMetadata(){}
}

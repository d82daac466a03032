using UnityEngine;

/// <summary>
/// Scene store for relic battlefield zones.
/// </summary>
public class RelicBattleFieldDataStore : CustomDataStore<RelicBattleFieldMetadata>
{
    #region SINGLETON PATTERN
    
    private static RelicBattleFieldDataStore _instance;
    
    public static RelicBattleFieldDataStore Instance
    {
    	get
        {
    		// Stays null if no battlefield store is active in the scene.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(RelicBattleFieldDataStore)) as RelicBattleFieldDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Clears the cache so the next access searches the scene again.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// The "battalfield" key spellings must match the JSON exactly. Only the C# names can change
/// freely.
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
	/// <summary>
	/// This is an array, so one field can list several entries.
	/// </summary>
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
	/// The key is "SceneID" with a capital S, while the field is sceneID. Keep the key if renaming
	/// the field.
	/// </summary>
	[DataClassField("SceneID")]
	public int sceneID;
	public RelicBattleFieldMetadata(){}
}

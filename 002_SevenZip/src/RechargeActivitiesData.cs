using UnityEngine;

/// <summary>
/// Scene store for the recharge activities table. Rows are typed as RechargeActivitiesMetadata;
/// reach it through Instance.
/// </summary>
public class RechargeActivitiesDataStore : CustomDataStore<RechargeActivitiesMetadata>
{
    #region SINGLETON PATTERN
    
    private static RechargeActivitiesDataStore _instance;
    
    public static RechargeActivitiesDataStore Instance
    {
    	get
        {
    		// Searches the scene only while no store is cached. The result stays null if no store
    		// object is active in the scene.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(RechargeActivitiesDataStore)) as RechargeActivitiesDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Clears the cache so the next Instance call searches the scene again instead of holding a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// The path in DataClass names the JSON file this row type is read from. DataBaseClass ties the row
/// type to its store.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data007676.json")]
[DataBaseClass(typeof(RechargeActivitiesDataStore))]
public class RechargeActivitiesMetadata : BaseMetadata
{
	/// <summary>
	/// Each key string must match the JSON column exactly. Renaming the C# field alone leaves
	/// loading unchanged.
	/// </summary>
	[DataClassField("activitiesId")]
	public int activitiesId;
	[DataClassField("activitiesName")]
	public string activitiesName;
	[DataClassField("giftType")]
	public int giftType;
	[DataClassField("activitiesState")]
	public int activitiesState;
	[DataClassField("heroId")]
	public int heroId;
	[DataClassField("activitiesContent")]
	public int[] activitiesContent;
	[DataClassField("activitiesDuration")]
	public int activitiesDuration;
	[DataClassField("cycleTime")]
	public int cycleTime;
	[DataClassField("avatarIndex")]
	public int avatarIndex;
	[DataClassField("sortIndex")]
	public int sortIndex;
	[DataClassField("activitiesNameID")]
	public int activitiesNameID;
	public RechargeActivitiesMetadata(){}
}

using UnityEngine;

/// <summary>
/// Scene store for the newer recharge activities table. It is kept separate from
/// RechargeActivitiesDataStore, and each has its own JSON file.
/// </summary>
public class RechargeActivitiesNewDataStore : CustomDataStore<RechargeActivitiesNewMetadata>
{
    #region SINGLETON PATTERN
    
    private static RechargeActivitiesNewDataStore _instance;
    
    public static RechargeActivitiesNewDataStore Instance
    {
    	get
        {
    		// The lookup repeats on every access until a store is found, so callers must handle
    		// null before the scene holds one.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(RechargeActivitiesNewDataStore)) as RechargeActivitiesNewDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Drops the static reference so a later scene can supply its own store.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// Unlike RechargeActivitiesMetadata, this row has theActivityType, activitiesStartTime and
/// imagesId, and it has no cycleTime.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data009696.json")]
[DataBaseClass(typeof(RechargeActivitiesNewDataStore))]
public class RechargeActivitiesNewMetadata : BaseMetadata
{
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
	[DataClassField("theActivityType")]
	public int theActivityType;
	/// <summary>
	/// The start time is kept as raw text, and no parsing happens in this class.
	/// </summary>
	[DataClassField("activitiesStartTime")]
	public string activitiesStartTime;
	[DataClassField("activitiesDuration")]
	public int activitiesDuration;
	[DataClassField("avatarIndex")]
	public int avatarIndex;
	[DataClassField("sortIndex")]
	public int sortIndex;
	[DataClassField("activitiesNameID")]
	public int activitiesNameID;
	[DataClassField("imagesId")]
	public string imagesId;
	public RechargeActivitiesNewMetadata(){}
}

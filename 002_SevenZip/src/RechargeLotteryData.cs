using UnityEngine;

/// <summary>
/// Scene store for recharge prize draw entries.
/// </summary>
public class RechargeLotteryDataStore : CustomDataStore<RechargeLotteryMetadata>
{
    #region SINGLETON PATTERN
    
    private static RechargeLotteryDataStore _instance;
    
    public static RechargeLotteryDataStore Instance
    {
    	get
        {
    		// Returns null when no store of this type is active in the scene.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(RechargeLotteryDataStore)) as RechargeLotteryDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Resets the cache so a stale destroyed store is never returned.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// Each row is one draw entry with its chance, reward amount and display resource.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data007878.json")]
[DataBaseClass(typeof(RechargeLotteryDataStore))]
public class RechargeLotteryMetadata : BaseMetadata
{
	[DataClassField("lotteryId")]
	public int lotteryId;
	[DataClassField("itemName")]
	public string itemName;
	[DataClassField("resource")]
	public string resource;
	/// <summary>
	/// The key spelling "isBrodcast" must stay as written to match the JSON.
	/// </summary>
	[DataClassField("isBrodcast")]
	public int isBrodcast;
	[DataClassField("drawChance")]
	public int drawChance;
	[DataClassField("rewardAmount")]
	public int rewardAmount;
	[DataClassField("itemNameID")]
	public int itemNameID;
	public RechargeLotteryMetadata(){}
}

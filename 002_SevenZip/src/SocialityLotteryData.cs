using UnityEngine;

/// <summary>
/// Scene store for the guild prize draw. It is kept apart from RechargeLotteryDataStore.
/// </summary>
public class SocialityLotteryDataStore : CustomDataStore<SocialityLotteryMetadata>
{
    #region SINGLETON PATTERN
    
    private static SocialityLotteryDataStore _instance;
    
    public static SocialityLotteryDataStore Instance
    {
    	get
        {
    		// Stays null until a store exists in the scene.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SocialityLotteryDataStore)) as SocialityLotteryDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Resets the cache on destroy.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// Has the same draw fields as RechargeLotteryMetadata, plus iD and guildLv and without itemNameID.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data008484.json")]
[DataBaseClass(typeof(SocialityLotteryDataStore))]
public class SocialityLotteryMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("guildLv")]
	public int guildLv;
	[DataClassField("lotteryId")]
	public int lotteryId;
	[DataClassField("itemName")]
	public string itemName;
	[DataClassField("resource")]
	public string resource;
	/// <summary>
	/// The key "isBrodcast" must stay spelled as in the JSON.
	/// </summary>
	[DataClassField("isBrodcast")]
	public int isBrodcast;
	[DataClassField("drawChance")]
	public int drawChance;
	[DataClassField("rewardAmount")]
	public int rewardAmount;
	public SocialityLotteryMetadata(){}
}

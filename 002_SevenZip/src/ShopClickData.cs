using UnityEngine;

/// <summary>
/// Scene store for the shop click reward table.
/// </summary>
public class ShopClickDataStore : CustomDataStore<ShopClickMetadata>
{
    #region SINGLETON PATTERN
    
    private static ShopClickDataStore _instance;
    
    public static ShopClickDataStore Instance
    {
    	get
        {
    		// Returns null if no store is active.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(ShopClickDataStore)) as ShopClickDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Clears the cache on destroy.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// The capitalised JSON keys map to camel case fields and must stay as written.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003333.json")]
[DataBaseClass(typeof(ShopClickDataStore))]
public class ShopClickMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("ClickonTimes")]
	public int clickonTimes;
	/// <summary>
	/// Rewards are strings rather than ids, and this class does not parse them.
	/// </summary>
	[DataClassField("Reward")]
	public string[] reward;
	[DataClassField("Promptwords")]
	public string promptwords;
	[DataClassField("PromptwordsID")]
	public int promptwordsID;
	public ShopClickMetadata(){}
}

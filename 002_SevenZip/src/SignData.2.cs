using UnityEngine;

/// <summary>
/// Scene store for the daily sign-in reward table.
/// </summary>
public class SignDataStore : CustomDataStore<SignMetadata>
{
    #region SINGLETON PATTERN
    
    private static SignDataStore _instance;
    
    public static SignDataStore Instance
    {
    	get
        {
    		// Returns null when no sign-in store is active.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SignDataStore)) as SignDataStore;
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
/// Each row holds a monthDiff, a maxDays value and a reward list of strings, which this class does
/// not parse.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data004141.json")]
[DataBaseClass(typeof(SignDataStore))]
public class SignMetadata : BaseMetadata
{
	[DataClassField("monthDiff")]
	public int monthDiff;
	[DataClassField("rewardList")]
	public string[] rewardList;
	[DataClassField("maxDays")]
	public int maxDays;
	public SignMetadata(){}
}

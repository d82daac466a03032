using UnityEngine;

/// <summary>
/// Scene store for guild donation options.
/// </summary>
public class SocialityDonateDataStore : CustomDataStore<SocialityDonateMetadata>
{
    #region SINGLETON PATTERN
    
    private static SocialityDonateDataStore _instance;
    
    public static SocialityDonateDataStore Instance
    {
    	get
        {
    		// Returns null if no donation store is active.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SocialityDonateDataStore)) as SocialityDonateDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Clears the static cache on destroy.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// contributionList is text and is not parsed in this class. Reward and gold are plain ints.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data006767.json")]
[DataBaseClass(typeof(SocialityDonateDataStore))]
public class SocialityDonateMetadata : BaseMetadata
{
	[DataClassField("donateId")]
	public int donateId;
	[DataClassField("contributionList")]
	public string[] contributionList;
	[DataClassField("contributionType")]
	public int contributionType;
	[DataClassField("reward")]
	public int reward;
	[DataClassField("gold")]
	public int gold;
	public SocialityDonateMetadata(){}
}

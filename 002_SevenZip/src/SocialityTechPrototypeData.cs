using UnityEngine;

/// <summary>
/// Scene store for guild technology prototypes.
/// </summary>
public class SocialityTechPrototypeDataStore : CustomDataStore<SocialityTechPrototypeMetadata>
{
    #region SINGLETON PATTERN
    
    private static SocialityTechPrototypeDataStore _instance;
    
    public static SocialityTechPrototypeDataStore Instance
    {
    	get
        {
    		// Returns null while no store is active.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SocialityTechPrototypeDataStore)) as SocialityTechPrototypeDataStore;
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
/// Each row is one technology's base: its name, icon, unlock limits, maximum level and area.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data008989.json")]
[DataBaseClass(typeof(SocialityTechPrototypeDataStore))]
public class SocialityTechPrototypeMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("techPrototype")]
	public int techPrototype;
	[DataClassField("techName")]
	public string techName;
	/// <summary>
	/// The key spelling "techlNameID" must match the JSON as written.
	/// </summary>
	[DataClassField("techlNameID")]
	public int techlNameID;
	[DataClassField("techIcon")]
	public string techIcon;
	[DataClassField("techUnLtGLevel")]
	public int techUnLtGLevel;
	/// <summary>
	/// Unlock limits are strings and are not parsed here.
	/// </summary>
	[DataClassField("techUnlockLimit")]
	public string[] techUnlockLimit;
	[DataClassField("techMaxLevel")]
	public int techMaxLevel;
	[DataClassField("techArea")]
	public int[] techArea;
	public SocialityTechPrototypeMetadata(){}
}

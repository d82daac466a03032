using UnityEngine;

/// <summary>
/// Scene store for per-level guild technology rows.
/// </summary>
public class SocialityTechnologyDataStore : CustomDataStore<SocialityTechnologyMetadata>
{
    #region SINGLETON PATTERN
    
    private static SocialityTechnologyDataStore _instance;
    
    public static SocialityTechnologyDataStore Instance
    {
    	get
        {
    		// Stays null until a technology store is present.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SocialityTechnologyDataStore)) as SocialityTechnologyDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Drops the cached reference on destroy.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// Each row is one level of a tech prototype, with its costs, buffs and two float parameters.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data007171.json")]
[DataBaseClass(typeof(SocialityTechnologyDataStore))]
public class SocialityTechnologyMetadata : BaseMetadata
{
	[DataClassField("ID")]
	public int iD;
	[DataClassField("techID")]
	public int techID;
	[DataClassField("techPrototype")]
	public int techPrototype;
	[DataClassField("techLevel")]
	public int techLevel;
	[DataClassField("techDescription")]
	public string techDescription;
	[DataClassField("techDescriptionId")]
	public int techDescriptionId;
	[DataClassField("bonusesDescribed")]
	public string bonusesDescribed;
	[DataClassField("bonusesDescribedId")]
	public int bonusesDescribedId;
	[DataClassField("buffList")]
	public int[] buffList;
	[DataClassField("guildLevel")]
	public int guildLevel;
	[DataClassField("guildEXPCost")]
	public int guildEXPCost;
	[DataClassField("guildFundCost")]
	public int guildFundCost;
	/// <summary>
	/// Item costs are strings and are not parsed in this class.
	/// </summary>
	[DataClassField("guildItemCost")]
	public string[] guildItemCost;
	[DataClassField("parameter1")]
	public float parameter1;
	[DataClassField("parameter2")]
	public float parameter2;
	public SocialityTechnologyMetadata(){}
}

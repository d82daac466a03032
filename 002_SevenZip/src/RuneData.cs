using UnityEngine;

/// <summary>
/// Scene store for runes.
/// </summary>
public class RuneDataStore : CustomDataStore<RuneMetadata>
{
    #region SINGLETON PATTERN
    
    private static RuneDataStore _instance;
    
    public static RuneDataStore Instance
    {
    	get
        {
    		// The lookup stays null until a rune store is active.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(RuneDataStore)) as RuneDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Resets the cache so a destroyed store is not reused.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// The JSON keys are capitalised ("RuneID") while the fields are camel case. The keys must stay as
/// written.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data008383.json")]
[DataBaseClass(typeof(RuneDataStore))]
public class RuneMetadata : BaseMetadata
{
	[DataClassField("RuneID")]
	public int runeID;
	[DataClassField("RuneName")]
	public string runeName;
	[DataClassField("RuneNameID")]
	public int runeNameID;
	[DataClassField("RuneDescription")]
	public string runeDescription;
	[DataClassField("RuneDescriptionID")]
	public int runeDescriptionID;
	[DataClassField("RuneHeroID")]
	public int runeHeroID;
	[DataClassField("RuneSkillList")]
	public int[] runeSkillList;
	/// <summary>
	/// Note the key is "Runelevel", with a lowercase l.
	/// </summary>
	[DataClassField("Runelevel")]
	public int runelevel;
	[DataClassField("RuneType")]
	public int runeType;
	public RuneMetadata(){}
}

using UnityEngine;

/// <summary>
/// Scene store for skill asset paths.
/// </summary>
public class SkillPathDataStore : CustomDataStore<SkillPathMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillPathDataStore _instance;
    
    public static SkillPathDataStore Instance
    {
    	get
        {
    		// Returns null when no store is active.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SkillPathDataStore)) as SkillPathDataStore;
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
/// The key spelling "skilltDescription" must match the JSON exactly.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003737.json")]
[DataBaseClass(typeof(SkillPathDataStore))]
public class SkillPathMetadata : BaseMetadata
{
	[DataClassField("skillPathID")]
	public int skillPathID;
	[DataClassField("skilltDescription")]
	public string skilltDescription;
	[DataClassField("skillPath")]
	public string skillPath;
	public SkillPathMetadata(){}
}

using UnityEngine;

/// <summary>
/// Scene store for skill effect asset paths.
/// </summary>
public class SkillEffectPathDataStore : CustomDataStore<SkillEffectPathMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillEffectPathDataStore _instance;
    
    public static SkillEffectPathDataStore Instance
    {
    	get
        {
    		// Returns null if no path store is active.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SkillEffectPathDataStore)) as SkillEffectPathDataStore;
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
/// The capitalised JSON keys must stay as written. Each row maps an id to a path string.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003838.json")]
[DataBaseClass(typeof(SkillEffectPathDataStore))]
public class SkillEffectPathMetadata : BaseMetadata
{
	[DataClassField("EffectPathID")]
	public int effectPathID;
	[DataClassField("EffectDescription")]
	public string effectDescription;
	[DataClassField("EffectPath")]
	public string effectPath;
	public SkillEffectPathMetadata(){}
}

using UnityEngine;

/// <summary>
/// Scene store for skill level-up costs.
/// </summary>
public class SkillUpCostDataStore : CustomDataStore<SkillUpCostMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillUpCostDataStore _instance;
    
    public static SkillUpCostDataStore Instance
    {
    	get
        {
    		// Returns null if no cost store is active.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SkillUpCostDataStore)) as SkillUpCostDataStore;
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
/// costItemID and costItemNumber are parallel arrays. Their lengths are not checked here.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data001818.json")]
[DataBaseClass(typeof(SkillUpCostDataStore))]
public class SkillUpCostMetadata : BaseMetadata
{
	[DataClassField("skillLevel")]
	public int skillLevel;
	[DataClassField("goldCost")]
	public int goldCost;
	[DataClassField("costItemID")]
	public int[] costItemID;
	[DataClassField("costItemNumber")]
	public int[] costItemNumber;
	public SkillUpCostMetadata(){}
}

/*
 * Gives static access to SkillUpCostMetadata by caching the SkillUpCostDataStore that the scene
 * search finds on first read.
 */
using UnityEngine;

public class SkillUpCostDataStore : CustomDataStore<SkillUpCostMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillUpCostDataStore _instance;
    
    public static SkillUpCostDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SkillUpCostDataStore)) as SkillUpCostDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Cleared so the next read searches the scene again.
        _instance = null;
    }
    
    #endregion
}

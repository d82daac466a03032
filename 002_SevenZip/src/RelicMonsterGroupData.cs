/*
 * Makes the RelicMonsterGroupMetadata store reachable through a static Instance that is filled by
 * a scene search on first access.
 */
using UnityEngine;

public class RelicMonsterGroupDataStore : CustomDataStore<RelicMonsterGroupMetadata>
{
    #region SINGLETON PATTERN
    
    private static RelicMonsterGroupDataStore _instance;
    
    public static RelicMonsterGroupDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// Stays null while no such component exists, so the search is retried on each
				// access.
				_instance = FindObjectOfType(typeof(RelicMonsterGroupDataStore)) as RelicMonsterGroupDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

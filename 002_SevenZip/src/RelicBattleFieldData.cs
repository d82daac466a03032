/*
 * Provides RelicBattleFieldMetadata through a static Instance, resolved by searching the scene the
 * first time it is needed.
 */
using UnityEngine;

public class RelicBattleFieldDataStore : CustomDataStore<RelicBattleFieldMetadata>
{
    #region SINGLETON PATTERN
    
    private static RelicBattleFieldDataStore _instance;
    
    public static RelicBattleFieldDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// With no matching component loaded, Instance returns null and every later read
				// repeats this search.
				_instance = FindObjectOfType(typeof(RelicBattleFieldDataStore)) as RelicBattleFieldDataStore;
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

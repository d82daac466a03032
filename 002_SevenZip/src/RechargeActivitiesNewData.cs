/*
 * Gives global access to the RechargeActivitiesNewMetadata store by caching the first
 * RechargeActivitiesNewDataStore the scene search returns.
 */
using UnityEngine;

public class RechargeActivitiesNewDataStore : CustomDataStore<RechargeActivitiesNewMetadata>
{
    #region SINGLETON PATTERN
    
    private static RechargeActivitiesNewDataStore _instance;
    
    public static RechargeActivitiesNewDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// The as-cast yields null when nothing is found, so callers must handle a null
				// Instance.
				_instance = FindObjectOfType(typeof(RechargeActivitiesNewDataStore)) as RechargeActivitiesNewDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Clearing the cache makes the next Instance read search the scene again instead of
        // returning this destroyed component.
        _instance = null;
    }
    
    #endregion
}

/*
 * Caches the RechargeLotteryDataStore found in the scene so RechargeLotteryMetadata can be reached
 * through a static Instance.
 */
using UnityEngine;

public class RechargeLotteryDataStore : CustomDataStore<RechargeLotteryMetadata>
{
    #region SINGLETON PATTERN
    
    private static RechargeLotteryDataStore _instance;
    
    public static RechargeLotteryDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(RechargeLotteryDataStore)) as RechargeLotteryDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Resetting the cache lets a newly loaded store be found on the next access.
        _instance = null;
    }
    
    #endregion
}

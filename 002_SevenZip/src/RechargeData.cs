/*
 * Holds RechargeMetadata records behind a lazily resolved static Instance that resets when the
 * component is destroyed.
 */
using UnityEngine;

public class RechargeDataStore : CustomDataStore<RechargeMetadata>
{
    #region SINGLETON PATTERN
    
    private static RechargeDataStore _instance;
    
    public static RechargeDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// The scene search only runs while the cached reference is null.
				_instance = FindObjectOfType(typeof(RechargeDataStore)) as RechargeDataStore;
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

/*
 * Exposes the RechargeActivitiesMetadata store through a static Instance that is looked up in the
 * loaded scene on first use and cleared on destroy.
 */
using UnityEngine;

public class RechargeActivitiesDataStore : CustomDataStore<RechargeActivitiesMetadata>
{
    #region SINGLETON PATTERN
    
    private static RechargeActivitiesDataStore _instance;
    
    public static RechargeActivitiesDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// If no such component is loaded, this stays null and the next access searches
				// again.
				_instance = FindObjectOfType(typeof(RechargeActivitiesDataStore)) as RechargeActivitiesDataStore;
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

/*
 * Gives static access to the RuneMetadata store, found in the loaded scene on demand.
 */
using UnityEngine;

public class RuneDataStore : CustomDataStore<RuneMetadata>
{
    #region SINGLETON PATTERN
    
    private static RuneDataStore _instance;
    
    public static RuneDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(RuneDataStore)) as RuneDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Cleared so later reads search again instead of returning this destroyed component.
        _instance = null;
    }
    
    #endregion
}

/*
 * Wraps the ResetLevelMetadata store in a lazily found static Instance that is cleared when
 * destroyed.
 */
using UnityEngine;

public class ResetLevelDataStore : CustomDataStore<ResetLevelMetadata>
{
    #region SINGLETON PATTERN
    
    private static ResetLevelDataStore _instance;
    
    public static ResetLevelDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(ResetLevelDataStore)) as ResetLevelDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Forgetting the instance lets the next read find a replacement in the scene.
        _instance = null;
    }
    
    #endregion
}

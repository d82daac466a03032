/*
 * Exposes the ShareContentMetadata store through a static Instance, looked up in the scene when
 * first read.
 */
using UnityEngine;

public class ShareContentDataStore : CustomDataStore<ShareContentMetadata>
{
    #region SINGLETON PATTERN
    
    private static ShareContentDataStore _instance;
    
    public static ShareContentDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(ShareContentDataStore)) as ShareContentDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Resetting here makes the next Instance access search the scene again.
        _instance = null;
    }
    
    #endregion
}

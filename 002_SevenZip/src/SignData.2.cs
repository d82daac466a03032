/*
 * Exposes the SignMetadata store through a static Instance, lazily found and reset on destroy.
 */
using UnityEngine;

public class SignDataStore : CustomDataStore<SignMetadata>
{
    #region SINGLETON PATTERN
    
    private static SignDataStore _instance;
    
    public static SignDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// Returns null when no such component is loaded in the scene.
				_instance = FindObjectOfType(typeof(SignDataStore)) as SignDataStore;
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

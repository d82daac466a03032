/*
 * Gives global access to the SocialityTechPrototypeMetadata store through a static Instance
 * resolved by a scene search on first access.
 */
using UnityEngine;

public class SocialityTechPrototypeDataStore : CustomDataStore<SocialityTechPrototypeMetadata>
{
    #region SINGLETON PATTERN
    
    private static SocialityTechPrototypeDataStore _instance;
    
    public static SocialityTechPrototypeDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SocialityTechPrototypeDataStore)) as SocialityTechPrototypeDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Clearing the cache here makes the next Instance read search the scene again rather than
        // returning this destroyed component.
        _instance = null;
    }
    
    #endregion
}

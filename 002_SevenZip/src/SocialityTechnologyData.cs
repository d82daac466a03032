/*
 * Serves SocialityTechnologyMetadata through a static Instance that is looked up in the scene on
 * demand.
 */
using UnityEngine;

public class SocialityTechnologyDataStore : CustomDataStore<SocialityTechnologyMetadata>
{
    #region SINGLETON PATTERN
    
    private static SocialityTechnologyDataStore _instance;
    
    public static SocialityTechnologyDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// If no such component is loaded, this returns null, and each later read repeats
				// the search.
				_instance = FindObjectOfType(typeof(SocialityTechnologyDataStore)) as SocialityTechnologyDataStore;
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

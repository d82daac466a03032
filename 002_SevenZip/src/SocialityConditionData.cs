/*
 * Provides SocialityConditionMetadata through a static Instance that is found in the scene on
 * first use and reset when destroyed.
 */
using UnityEngine;

public class SocialityConditionDataStore : CustomDataStore<SocialityConditionMetadata>
{
    #region SINGLETON PATTERN
    
    private static SocialityConditionDataStore _instance;
    
    public static SocialityConditionDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// A failed search leaves Instance null, and the lookup is retried on every later
				// read.
				_instance = FindObjectOfType(typeof(SocialityConditionDataStore)) as SocialityConditionDataStore;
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

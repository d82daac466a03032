/*
 * Makes the SocialityDonateMetadata store reachable via a static Instance cached from a scene
 * search.
 */
using UnityEngine;

public class SocialityDonateDataStore : CustomDataStore<SocialityDonateMetadata>
{
    #region SINGLETON PATTERN
    
    private static SocialityDonateDataStore _instance;
    
    public static SocialityDonateDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SocialityDonateDataStore)) as SocialityDonateDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Dropping the reference lets a later read find a newly loaded store instead of this
        // destroyed one.
        _instance = null;
    }
    
    #endregion
}

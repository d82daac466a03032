/*
 * Exposes the SocialityLotteryMetadata store through a static Instance that a scene search fills
 * lazily.
 */
using UnityEngine;

public class SocialityLotteryDataStore : CustomDataStore<SocialityLotteryMetadata>
{
    #region SINGLETON PATTERN
    
    private static SocialityLotteryDataStore _instance;
    
    public static SocialityLotteryDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// This search runs only while nothing is cached; if no component is loaded,
				// callers get null.
				_instance = FindObjectOfType(typeof(SocialityLotteryDataStore)) as SocialityLotteryDataStore;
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

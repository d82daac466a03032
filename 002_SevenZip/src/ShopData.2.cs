/*
 * Provides ShopMetadata through a static Instance that a scene search fills on first use.
 */
using UnityEngine;

public class ShopDataStore : CustomDataStore<ShopMetadata>
{
    #region SINGLETON PATTERN
    
    private static ShopDataStore _instance;
    
    public static ShopDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(ShopDataStore)) as ShopDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Cleared on destroy so a later read finds a replacement.
        _instance = null;
    }
    
    #endregion
}

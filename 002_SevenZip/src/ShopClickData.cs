/*
 * Caches the ShopClickDataStore from the scene so ShopClickMetadata is available via a static
 * Instance.
 */
using UnityEngine;

public class ShopClickDataStore : CustomDataStore<ShopClickMetadata>
{
    #region SINGLETON PATTERN
    
    private static ShopClickDataStore _instance;
    
    public static ShopClickDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// A missing component leaves Instance null and makes the next read search again.
				_instance = FindObjectOfType(typeof(ShopClickDataStore)) as ShopClickDataStore;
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

/*
 * Serves RelicDataConfigMetadata via a static Instance that finds its component in the scene
 * lazily.
 */
using UnityEngine;

public class RelicDataConfigDataStore : CustomDataStore<RelicDataConfigMetadata>
{
    #region SINGLETON PATTERN
    
    private static RelicDataConfigDataStore _instance;
    
    public static RelicDataConfigDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(RelicDataConfigDataStore)) as RelicDataConfigDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Dropping the static reference here means a later access searches the scene again rather
        // than returning this destroyed store.
        _instance = null;
    }
    
    #endregion
}

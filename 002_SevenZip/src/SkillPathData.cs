/*
 * Serves SkillPathMetadata via a static Instance that searches the scene the first time it is
 * read.
 */
using UnityEngine;

public class SkillPathDataStore : CustomDataStore<SkillPathMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillPathDataStore _instance;
    
    public static SkillPathDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SkillPathDataStore)) as SkillPathDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Resetting the cache makes the next read search again rather than returning this
        // destroyed component.
        _instance = null;
    }
    
    #endregion
}

/*
 * Gives global access to the SkillMetadata store through a static Instance filled by a scene
 * search on first access.
 */
using UnityEngine;

public class SkillDataStore : CustomDataStore<SkillMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillDataStore _instance;
    
    public static SkillDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SkillDataStore)) as SkillDataStore;
			}
			return _instance;
    	}
    }
    
    void OnDestroy()
    {
        // Clearing the reference forces a fresh search on the next access.
        _instance = null;
    }
    
    #endregion
}

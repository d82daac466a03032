/*
 * Provides the SkillEffectPathMetadata store through a static Instance found in the scene on
 * demand and cleared on destroy.
 */
using UnityEngine;

public class SkillEffectPathDataStore : CustomDataStore<SkillEffectPathMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillEffectPathDataStore _instance;
    
    public static SkillEffectPathDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// The search runs only while the cache is null, and a failed search returns null.
				_instance = FindObjectOfType(typeof(SkillEffectPathDataStore)) as SkillEffectPathDataStore;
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

/*
 * Makes SkillEffectMetadata reachable through a static Instance that caches the first matching
 * scene component.
 */
using UnityEngine;

public class SkillEffectDataStore : CustomDataStore<SkillEffectMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillEffectDataStore _instance;
    
    public static SkillEffectDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// If nothing matches, Instance stays null and later reads search the scene again.
				_instance = FindObjectOfType(typeof(SkillEffectDataStore)) as SkillEffectDataStore;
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

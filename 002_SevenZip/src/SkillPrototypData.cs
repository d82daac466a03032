/*
 * Exposes the SkillPrototypeMetadata store through a static Instance that is resolved lazily from
 * the loaded scene.
 */
using UnityEngine;

public class SkillPrototypeDataStore : CustomDataStore<SkillPrototypeMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillPrototypeDataStore _instance;
    
    public static SkillPrototypeDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// Stays null when no such store exists, so callers must check Instance before use.
				_instance = FindObjectOfType(typeof(SkillPrototypeDataStore)) as SkillPrototypeDataStore;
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

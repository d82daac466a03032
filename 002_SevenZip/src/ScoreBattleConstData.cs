/*
 * Lets code reach the ScoreBattleConstMetadata store through a static Instance that caches the
 * result of a scene search.
 */
using UnityEngine;

public class ScoreBattleConstDataStore : CustomDataStore<ScoreBattleConstMetadata>
{
    #region SINGLETON PATTERN
    
    private static ScoreBattleConstDataStore _instance;
    
    public static ScoreBattleConstDataStore Instance
    {
    	get
        {
    		if(_instance == null)
            {
				// The search runs only while the cache is empty; if nothing is found, null is
				// returned.
				_instance = FindObjectOfType(typeof(ScoreBattleConstDataStore)) as ScoreBattleConstDataStore;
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

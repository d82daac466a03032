using UnityEngine;

/// <summary>
/// Scene store for skill effects.
/// </summary>
public class SkillEffectDataStore : CustomDataStore<SkillEffectMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillEffectDataStore _instance;
    
    public static SkillEffectDataStore Instance
    {
    	get
        {
    		// Stays null until an effect store exists in the scene.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SkillEffectDataStore)) as SkillEffectDataStore;
			}
			return _instance;
    	}
    }
    
    /// <summary>
    /// Resets the static cache on destroy.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    
    #endregion
}

/// <summary>
/// Each row describes one effect: its target, value, attribute scaling, delay and floating text.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data000303.json")]
[DataBaseClass(typeof(SkillEffectDataStore))]
public class SkillEffectMetadata : BaseMetadata
{
	[DataClassField("effectID")]
	public int effectID;
	[DataClassField("description")]
	public string description;
	[DataClassField("effectTarget")]
	public int effectTarget;
	[DataClassField("type")]
	public int type;
	[DataClassField("effectValue")]
	public int effectValue;
	[DataClassField("relativeAttributeID")]
	public int relativeAttributeID;
	/// <summary>
	/// A float factor paired with relativeAttributeID.
	/// </summary>
	[DataClassField("relativeAttributeFactor")]
	public float relativeAttributeFactor;
	[DataClassField("effectAttributeSource")]
	public int effectAttributeSource;
	/// <summary>
	/// delay is a float, unlike the int fields around it.
	/// </summary>
	[DataClassField("delay")]
	public float delay;
	[DataClassField("activeType")]
	public int activeType;
	[DataClassField("activeValue")]
	public int activeValue;
	[DataClassField("breakChance")]
	public int breakChance;
	[DataClassField("effectPrefab")]
	public int effectPrefab;
	[DataClassField("effectFloatText")]
	public string effectFloatText;
	[DataClassField("effectFloatTextID")]
	public int effectFloatTextID;
	[DataClassField("effectFloatColour")]
	public int effectFloatColour;
	public SkillEffectMetadata(){}
}

using UnityEngine;

/// <summary>
/// Scene store for skill prototypes. The file name is spelled differently from the class name.
/// </summary>
public class SkillPrototypeDataStore : CustomDataStore<SkillPrototypeMetadata>
{
    #region SINGLETON PATTERN
    
    private static SkillPrototypeDataStore _instance;
    
    public static SkillPrototypeDataStore Instance
    {
    	get
        {
    		// Stays null until a prototype store is present.
    		if(_instance == null)
            {
				_instance = FindObjectOfType(typeof(SkillPrototypeDataStore)) as SkillPrototypeDataStore;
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
/// Each row is the shared base of a skill: names, icon, maximum level and path id.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003131.json")]
[DataBaseClass(typeof(SkillPrototypeDataStore))]
public class SkillPrototypeMetadata : BaseMetadata
{
	[DataClassField("skillPrototype")]
	public int skillPrototype;
	[DataClassField("skillNameID")]
	public int skillNameID;
	[DataClassField("skillName")]
	public string skillName;
	[DataClassField("skillDescriptionID")]
	public int skillDescriptionID;
	[DataClassField("skillDescription")]
	public string skillDescription;
	[DataClassField("skillColour")]
	public int skillColour;
	[DataClassField("skillLevelMax")]
	public int skillLevelMax;
	[DataClassField("skillIcon")]
	public string skillIcon;
	[DataClassField("ifSkillMovement")]
	public int ifSkillMovement;
	/// <summary>
	/// Holds a path id, and this class does not check it against the path table.
	/// </summary>
	[DataClassField("skillPathID")]
	public int skillPathID;
	public SkillPrototypeMetadata(){}
}

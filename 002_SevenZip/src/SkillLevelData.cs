using SimpleJSON;

/// <summary>
/// Levels of a hero's four skill slots; 0 means the slot is not unlocked yet.
/// </summary>
public class SkillLevelData
{
    public int skill1Level;
    public int skill2Level;
    public int skill3Level;
    public int skill4Level;

    public SkillLevelData()
    {
    }

    public static SkillLevelData ParseJson(JSONNode pJsonNode)
    {
        SkillLevelData tData = new SkillLevelData();
        tData.skill1Level = (int)pJsonNode["skill1Level"];
        tData.skill2Level = (int)pJsonNode["skill2Level"];
        tData.skill3Level = (int)pJsonNode["skill3Level"];
        tData.skill4Level = (int)pJsonNode["skill4Level"];
        return tData;
    }
}

using SimpleJSON;

/// <summary>
/// One equipment slot of a hero card. equipPos is 1 to 6; hasEquip is 0 while the slot is empty.
/// The item in a slot is not stored: it follows from the hero's quality (HeroEquipData.GetEquipIdByPos).
/// </summary>
public class EquipBaseData
{
    public int hasEquip;
    public int equipPos;
    public int sagecraftLevel;
    public int sagecraftExp;

    public EquipBaseData()
    {
    }

    public static EquipBaseData ParseJson(JSONNode pJsonNode)
    {
        EquipBaseData tData = new EquipBaseData();
        tData.hasEquip = (int)pJsonNode["hasEquip"];
        tData.equipPos = (int)pJsonNode["equipPos"];
        tData.sagecraftLevel = (int)pJsonNode["sagecraftLevel"];
        tData.sagecraftExp = (int)pJsonNode["sagecraftExp"];
        return tData;
    }
}

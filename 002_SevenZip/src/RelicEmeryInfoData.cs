/*
 * Holds an enemy's name, level, icon and battle power, which ParseData reads from keys name,
 * level, avatar and battlePower; tower mode 0 fills it from monster metadata instead.
 */
using SimpleJSON;
using UnityEngine;

public class RelicEmeryInfoData {

    public string EmeryName;
    public int EmeryLevel;
    public string EmeryIcon;
    public int EmeryCombat;

    public RelicEmeryInfoData() { }

    public static RelicEmeryInfoData ParseData(JSONNode pJsonNode)
    {
        RelicEmeryInfoData tData = new RelicEmeryInfoData();
        tData.EmeryName = pJsonNode["name"];
        tData.EmeryLevel = pJsonNode["level"];
        tData.EmeryIcon = pJsonNode["avatar"];
        tData.EmeryCombat = pJsonNode["battlePower"];
        return tData;
    }
}

/*
 * Parses a tower's id, camp, defender count, current HP and total HP; defendCount fills
 * PersonCount and curHp fills HP.
 */
using UnityEngine;

public class RelicTowerData
{
    public int TowerId;
    public int CampId;
    public int PersonCount;
    public int HP;
    public int TotalHP;

    static public RelicTowerData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        RelicTowerData tData = new RelicTowerData();
        tData.TowerId = pJsonNode["towerId"];
        tData.CampId = pJsonNode["campId"];
        tData.PersonCount = pJsonNode["defendCount"];
        tData.HP = pJsonNode["curHp"];
        tData.TotalHP = pJsonNode["totalHp"];
        return tData;
    }
}

/*
 * Parses a tech entry, taking its id from techId and its level from techLevel.
 */
using UnityEngine;
using SimpleJSON;

public class TechData
{
    public int TechID;
    public int TechLevel;

    static public TechData ParseData(JSONNode pJsonNode)
    {
        TechData tData = new TechData();
        tData.TechID = pJsonNode["techId"];
        tData.TechLevel = pJsonNode["techLevel"];
        return tData;
    }
}

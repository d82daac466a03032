/*
 * Holds one rune's instance id, rune id and state, either parsed from JSON or built with the
 * three-argument constructor.
 */
using UnityEngine;
using SimpleJSON;

public class RelicRuneData
{
    public long Id;
    public int RuneId;
    public int State;

    public RelicRuneData()
    { }

    public RelicRuneData(long pId,int pRuneId, int pState)
    {
        Id = pId;
        RuneId = pRuneId;
        State = pState;
    }

    public static RelicRuneData ParseData(JSONNode pJsonNode)
    {
        RelicRuneData tData = new RelicRuneData();
        tData.Id = pJsonNode["id"];
        tData.RuneId = pJsonNode["runeId"];
        tData.State = pJsonNode["state"];
        return tData;
    }

    /// <summary>
    /// Writes the same id, runeId and state keys that ParseData reads, so a parsed rune serializes
    /// back to the same fields.
    /// </summary>
    public JSONClass toJsonClass()
    {
        JSONClass tJc = new JSONClass();
        tJc["id"] = Id;
        tJc["runeId"] = RuneId;
        tJc["state"] = State;
        return tJc;

    }
}

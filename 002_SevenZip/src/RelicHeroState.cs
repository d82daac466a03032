/*
 * Holds a hero's id with HP and MP ratios; the integer hp and sp values are scaled by 0.0001, so
 * 7500 becomes 0.75.
 */
using SimpleJSON;

public class RelicHeroState
{
    public int HeroId;
    public float HPRatio;
    public float MPRatio;

    static public RelicHeroState ParseData(JSONNode pJsonNode)
    {
        RelicHeroState tData = new RelicHeroState();
        tData.HeroId = pJsonNode["heroId"];
        tData.HPRatio = (int)pJsonNode["hp"] * 0.0001f;
        tData.MPRatio = (int)pJsonNode["sp"] * 0.0001f;
        return tData;
    }
}

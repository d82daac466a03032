using SimpleJSON;

/// <summary>
/// A hero card's base values: which hero, its level and exp, quality, star and worn avatar.
/// </summary>
public class HeroBaseData
{
    public int heroId;
    public int heroLevel;
    public int heroExp;
    public int quality;
    public int star;
    public int avatarIndex;

    public HeroBaseData()
    {
    }

    public static HeroBaseData ParseJson(JSONNode pJsonNode)
    {
        HeroBaseData tData = new HeroBaseData();
        tData.heroId = (int)pJsonNode["heroId"];
        tData.heroLevel = (int)pJsonNode["heroLevel"];
        tData.heroExp = (int)pJsonNode["heroExp"];
        tData.quality = (int)pJsonNode["quality"];
        tData.star = (int)pJsonNode["star"];
        tData.avatarIndex = (int)pJsonNode["avatarIndex"];
        return tData;
    }
}

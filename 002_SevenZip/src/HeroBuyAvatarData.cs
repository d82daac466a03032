using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 购买头像: the hero's base data after the purchase, the avatar bought and what it cost.
/// </summary>
public class HeroBuyAvatarData : BaseData
{
    public HeroBaseData heroBaseData;
    public int avatarIndex;
    public List<ResourceData> costResourceList;

    /// <summary>
    /// The caller opens the wait dialog and closes it when the buy event arrives.
    /// </summary>
    public static void requestHeroBuyAvatarData(int pHeroId, int pAvatarIndex)
    {
        JSONClass jsonNode = new JSONClass();
        jsonNode["heroId"] = pHeroId;
        jsonNode["avatarIndex"] = pAvatarIndex;
        Singleton<NetworkManager>.Instance.sendData(CMDs.HERO_BUY_AVATAR, jsonNode);
    }

    public static HeroBuyAvatarData parseHeroBuyAvatarData(JSONNode pJsonNode)
    {
        HeroBuyAvatarData data = new HeroBuyAvatarData();
        data.heroBaseData = HeroBaseData.ParseJson(pJsonNode["heroBaseData"]);
        data.avatarIndex = pJsonNode["avatarIndex"].AsInt;
        data.costResourceList = new List<ResourceData>();
        foreach (JSONNode node in pJsonNode["costResourceList"].AsArray)
        {
            data.costResourceList.Add(ResourceData.ParseJson(node));
        }
        return data;
    }
}

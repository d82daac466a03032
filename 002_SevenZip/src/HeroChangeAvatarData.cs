using SimpleJSON;

/// <summary>
/// 更换头像: the hero's base data with the newly worn avatar.
/// </summary>
public class HeroChangeAvatarData : BaseData
{
    public HeroBaseData heroBaseData;

    /// <summary>
    /// The caller opens the wait dialog and closes it when the change event arrives.
    /// </summary>
    public static void requestHeroChangeAvatarData(int pHeroId, int pAvatarIndex)
    {
        JSONClass jsonNode = new JSONClass();
        jsonNode["heroId"] = pHeroId;
        jsonNode["avatarIndex"] = pAvatarIndex;
        Singleton<NetworkManager>.Instance.sendData(CMDs.HERO_CHANGE_AVATAR, jsonNode);
    }

    public static HeroChangeAvatarData parseHeroChangeAvatarData(JSONNode pJsonNode)
    {
        HeroChangeAvatarData data = new HeroChangeAvatarData();
        data.heroBaseData = HeroBaseData.ParseJson(pJsonNode["heroBaseData"]);
        return data;
    }
}

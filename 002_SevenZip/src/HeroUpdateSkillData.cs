using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 技能升级: the hero card after the upgrade, the items spent and the new gold total.
/// </summary>
public class HeroUpdateSkillData : BaseData
{
    public HeroCardUnitData CardUnitData;
    public long Gold;
    public List<ItemData> ItemDataList;

    /// <summary>
    /// The caller opens the wait dialog; HeroUpdateSkillDataHandle closes it.
    /// </summary>
    public static void requestUpdateHeroSkillData(int pHeroId, int pSkillPos)
    {
        JSONClass jsonNode = new JSONClass();
        jsonNode["heroId"] = pHeroId;
        jsonNode["skillPos"] = pSkillPos;
        Singleton<NetworkManager>.Instance.sendData(CMDs.UPDATE_SKILL, jsonNode);
    }

    public static HeroUpdateSkillData parseHeroUpdateSkillData(JSONNode pJsonNode)
    {
        HeroUpdateSkillData data = new HeroUpdateSkillData();
        data.CardUnitData = HeroCardUnitData.parseHeroCardUnitData(pJsonNode["cardUnitData"]);
        data.Gold = pJsonNode["gold"].AsLong;
        data.ItemDataList = new List<ItemData>();
        foreach (JSONNode node in pJsonNode["itemDataList"].AsArray)
        {
            data.ItemDataList.Add(ItemData.ParseJson(node));
        }
        return data;
    }
}

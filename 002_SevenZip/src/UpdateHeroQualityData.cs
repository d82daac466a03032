using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 英雄进阶: the hero card after the upgrade, the new gold total and the items given back.
/// </summary>
public class UpdateHeroQualityData : BaseData
{
    public HeroCardUnitData CardUnitData;
    public long Gold;
    public List<ItemData> ItemDataList;

    /// <summary>
    /// The hero's properties before the last upgrade request, for the result screen.
    /// </summary>
    public static HeroPropertyConfig BeforeUpdateData;

    /// <summary>
    /// Takes the before snapshot, then sends; the wait dialog opened here is closed by
    /// UpdateHeroQualityDataHandle.
    /// </summary>
    public static void requestUpdateHeroQualityData(int pHeroId)
    {
        JSONClass jsonNode = new JSONClass();
        jsonNode["heroId"] = pHeroId;

        BeforeUpdateData = HeroPropertyConfig.configFromHeroCard(HeroCardData.getHeroCardUnitData(pHeroId));

        Singleton<NetworkManager>.Instance.sendData(CMDs.UPDATE_HERO_QUALITY, jsonNode);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static UpdateHeroQualityData parseUpdateHeroQualityData(JSONNode pJsonNode)
    {
        UpdateHeroQualityData data = new UpdateHeroQualityData();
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

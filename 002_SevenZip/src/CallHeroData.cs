using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 征召英雄: the summoned hero's card and the gold and items the summon cost.
/// </summary>
public class CallHeroData : BaseData
{
    public HeroCardUnitData cardUnitData;
    public long Gold;
    public List<ItemData> ItemDataList;

    /// <summary>
    /// pColour is the summon tier (the CallHeroDataStore key). The wait dialog opened here is
    /// closed by CallHeroDataHandle.
    /// </summary>
    public static void requestCallHeroData(int pHeroId, int pColour)
    {
        JSONClass jsonNode = new JSONClass();
        jsonNode["heroId"] = pHeroId;
        jsonNode["heroColour"] = pColour;
        Singleton<NetworkManager>.Instance.sendData(CMDs.CALL_HERO, jsonNode);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static CallHeroData parseCallHeroData(JSONNode pJsonNode)
    {
        CallHeroData data = new CallHeroData();
        data.cardUnitData = HeroCardUnitData.parseHeroCardUnitData(pJsonNode["cardUnitData"]);
        data.Gold = pJsonNode["gold"].AsLong;
        data.ItemDataList = new List<ItemData>();
        foreach (JSONNode node in pJsonNode["itemDataList"].AsArray)
        {
            data.ItemDataList.Add(ItemData.ParseJson(node));
        }
        return data;
    }
}

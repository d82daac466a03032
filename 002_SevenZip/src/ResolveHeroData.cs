using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 分解英雄: the items a broken-down hero gives back.
/// </summary>
public class ResolveHeroData : BaseData
{
    public List<ItemData> ItemDataList;

    /// <summary>
    /// The hero of the last request; the reply does not name it, so the handler removes this one.
    /// </summary>
    public static int ResolveHeroId;

    /// <summary>
    /// The wait dialog opened here is closed by ResolveHeroDataHandle.
    /// </summary>
    public static void requestResolveHeroData(int pHeroId)
    {
        ResolveHeroId = pHeroId;

        JSONClass jsonNode = new JSONClass();
        jsonNode["heroId"] = pHeroId;
        Singleton<NetworkManager>.Instance.sendData(CMDs.RESOLVE_HERO, jsonNode);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static ResolveHeroData parseResolveHeroData(JSONNode pJsonNode)
    {
        ResolveHeroData data = new ResolveHeroData();
        data.ItemDataList = new List<ItemData>();
        foreach (JSONNode node in pJsonNode["itemDataList"].AsArray)
        {
            data.ItemDataList.Add(ItemData.ParseJson(node));
        }
        return data;
    }
}

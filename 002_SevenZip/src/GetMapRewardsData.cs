using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 领取关卡宝箱: a chapter's reward chest. golden and diamond are the player's new totals, not the
/// gains.
/// </summary>
public class GetMapRewardsData : BaseData
{
    public long golden;
    public long diamond;
    public List<ItemData> mEarnItemList;
    public int mapId;
    public int currentRewardPhase;

    /// <summary>
    /// The wait dialog opened here is closed by GetStageRewardsDataHandele.
    /// </summary>
    public static void RequestRewards(int pMapId)
    {
        JSONClass jsonObject = new JSONClass();
        jsonObject["mapId"] = pMapId;
        Singleton<NetworkManager>.Instance.sendData(CMDs.GET_STAGE_REWARDS, jsonObject);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static GetMapRewardsData ParseGetMapRewardData(JSONNode pJsonNode)
    {
        GetMapRewardsData data = new GetMapRewardsData();
        data.golden = pJsonNode["golden"].AsLong;
        data.diamond = pJsonNode["diamond"].AsLong;
        data.mapId = pJsonNode["mapId"].AsInt;
        data.currentRewardPhase = pJsonNode["currentRewardPhase"].AsInt;
        data.mEarnItemList = new List<ItemData>();
        foreach (JSONNode node in pJsonNode["earnItemList"].AsArray)
        {
            data.mEarnItemList.Add(ItemData.ParseJson(node));
        }
        return data;
    }
}

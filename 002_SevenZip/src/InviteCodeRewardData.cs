/*
 * Sends an invite code to the server and turns the reply's earnResourceList into a reward list,
 * one ResourceData per array element, kept in array order.
 */
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// 邀请码奖励信息
/// </summary>
public class InviteCodeRewardData : BaseData
{
    //奖励数值
    public List<ResourceData> mEarnResourceDataList;

    public InviteCodeRewardData() { }
    
    /// <summary>
    /// 请求邀请码奖励
    /// </summary>
    public static void RequestGiftData(string pInviteCode)
    {
        JSONClass requestJson = new JSONClass();
        // The code goes out unchanged under the key code; nothing here checks it for null or
        // empty.
        requestJson["code"] = pInviteCode;
        Singleton<NetworkManager>.Instance.sendData(19002, requestJson);
    }

    /// <summary>
    /// 解析邀请码奖励数据
    /// </summary>
    public static InviteCodeRewardData parseData(JSONNode pJsonNode)
    {
        InviteCodeRewardData rewardData = new InviteCodeRewardData();
        //奖励列表
        rewardData.mEarnResourceDataList = new List<ResourceData>();
        JSONArray rewardDataList = pJsonNode["earnResourceList"].AsArray;
        foreach (JSONNode reward in rewardDataList)
        {
            rewardData.mEarnResourceDataList.Add(ResourceData.ParseJson(reward));
        }

        return rewardData;
    }
}

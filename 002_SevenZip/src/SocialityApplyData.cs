/*
 * Holds the guild's apply list and sends five apply requests: list, apply, cancel, agree and
 * reject. Apply and cancel name the guild by allianceId, while agree and reject name the applicant
 * by playerID. parseData reads the list reply, each entry through SocialityApplyItem.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 申请列表: the players applying to the guild, and the apply requests.
/// </summary>
public class SocialityApplyData : BaseData
{
    public List<SocialityApplyItem> memberList;

    public static void RequestApplyList()
    {
        // The list request needs no fields, so an empty body is sent.
        NetworkManager.Instance.sendData(15003, new JSONClass());
    }

    /// <summary>
    /// Applies to a guild, or joins it at once when it needs no approval.
    /// </summary>
    public static void RequestApply(long pSocialityID)
    {
        JSONClass requestData = new JSONClass();
        requestData["allianceId"] = pSocialityID;
        NetworkManager.Instance.sendData(15004, requestData);
    }

    public static void RequestApplyCancel(long pSocialityID)
    {
        JSONClass requestData = new JSONClass();
        requestData["allianceId"] = pSocialityID;
        NetworkManager.Instance.sendData(15005, requestData);
    }

    public static void RequestApplyAgree(long pPlayerID)
    {
        JSONClass requestData = new JSONClass();
        requestData["playerID"] = pPlayerID;
        NetworkManager.Instance.sendData(15006, requestData);
    }

    public static void RequestApplyReject(long pPlayerID)
    {
        JSONClass requestData = new JSONClass();
        requestData["playerID"] = pPlayerID;
        NetworkManager.Instance.sendData(15007, requestData);
    }

    public static SocialityApplyData parseData(JSONNode pNode)
    {
        SocialityApplyData data = new SocialityApplyData();
        data.memberList = new List<SocialityApplyItem>();
        // Without a memberList array the list stays empty, so an empty queue and a missing field
        // look the same.
        if (pNode["memberList"] is JSONArray)
        {
            foreach (JSONNode itemNode in (JSONArray)pNode["memberList"])
            {
                data.memberList.Add(SocialityApplyItem.parseData(itemNode));
            }
        }
        return data;
    }
}

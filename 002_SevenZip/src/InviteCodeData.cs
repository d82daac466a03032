/*
 * Parses an invite-friends activity: the player's code text, how many friends were counted, a flag
 * built from a 0/1 field, and the reward gifts in JSON order. The badge depends only on gift
 * states.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//邀请好友就送大礼
public class InviteCodeData : ActivityDataBase
{
    public List<ActivityGiftData> mGiftList;

    /// <summary>
    /// Taken from "recvCnt" as an int.
    /// </summary>
    public int mInvitedFriends;
    public String mCodeStr;
    /// <summary>
    /// True only when "sendCode" is exactly 1; 0, 2 or any other number gives false.
    /// </summary>
    public bool bSendCode;

    public InviteCodeData()
    {
        nActivityType = RechargeActivitiesType.InviteCode;
        mGiftList = new List<ActivityGiftData>();
    }

    public static InviteCodeData parseData(JSONNode pNode)
    {
        InviteCodeData _InviteCodeData = new InviteCodeData();
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        // The code text is stored as the JSON string value of "code".
        _InviteCodeData.mCodeStr = (String)pNode["code"];
        _InviteCodeData.mInvitedFriends = (int)pNode["recvCnt"];
        _InviteCodeData.bSendCode = (int)pNode["sendCode"] == 1 ? true : false;
        // Gifts are added in array order, and no sort follows.
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _InviteCodeData.mGiftList.Add(gitf);
        }
        return _InviteCodeData;
    }

    /// <summary>
    /// True when any invite gift is Competed (claimable). An empty list gives false.
    /// </summary>
    public bool bShowRedPoint()
    {
        foreach (ActivityGiftData gift in mGiftList)
        {
            if (gift.nGiftState == (int)GiftState.Competed)
            {
                return true;
            }
        }

        return false;
    }
}

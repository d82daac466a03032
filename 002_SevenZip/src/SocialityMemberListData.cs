/*
 * Requests the player's guild member list with an empty body and parses the reply's memberList
 * array into one SocialityMemberInfoData per element, in the reply's order.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 成员列表: the members of the player's guild.
/// </summary>
public class SocialityMemberListData : BaseData
{
    public List<SocialityMemberInfoData> memberList;

    public static void RequestMemberList()
    {
        NetworkManager.Instance.sendData(15010, new JSONClass());
    }

    public static SocialityMemberListData parseData(JSONNode pNode)
    {
        SocialityMemberListData data = new SocialityMemberListData();
        // The list is made before the type check, so an absent or non-array memberList leaves it
        // empty rather than null.
        data.memberList = new List<SocialityMemberInfoData>();
        if (pNode["memberList"] is JSONArray)
        {
            foreach (JSONNode memberNode in (JSONArray)pNode["memberList"])
            {
                data.memberList.Add(SocialityMemberInfoData.parseData(memberNode));
            }
        }
        return data;
    }
}

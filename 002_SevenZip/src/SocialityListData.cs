using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 公会列表: one page of guilds, and the seconds left before a player who quit may join again.
/// </summary>
public class SocialityListData : BaseData
{
    public int curPage;
    public int totalPage;
    public int punishTime;
    public List<SocialityListItem> memberList;

    public static void RequestSocialityList(int pPage)
    {
        JSONClass requestData = new JSONClass();
        requestData["page"] = pPage;
        NetworkManager.Instance.sendData(15001, requestData);
    }

    public static void RequesstSocialityFind(int pSocialityID)
    {
        JSONClass requestData = new JSONClass();
        requestData["allianceId"] = pSocialityID;
        NetworkManager.Instance.sendData(15023, requestData);
    }

    public static SocialityListData parseData(JSONNode pNode)
    {
        SocialityListData data = new SocialityListData();
        data.curPage = (int)pNode["curPage"];
        data.totalPage = (int)pNode["totalPage"];
        data.punishTime = (int)pNode["punishTime"];
        data.memberList = new List<SocialityListItem>();
        if (pNode["memberList"] is JSONArray)
        {
            foreach (JSONNode itemNode in (JSONArray)pNode["memberList"])
            {
                data.memberList.Add(SocialityListItem.parseData(itemNode));
            }
        }
        return data;
    }

    /// <summary>
    /// The search reply is the page holding the guild searched for (allianceId), which is marked
    /// selected.
    /// </summary>
    public static SocialityListData parseSearchData(JSONNode pNode)
    {
        SocialityListData data = parseData(pNode);
        long searchID = (long)pNode["allianceId"];
        foreach (SocialityListItem item in data.memberList)
        {
            item.isSelected = item.id == searchID;
        }
        return data;
    }
}

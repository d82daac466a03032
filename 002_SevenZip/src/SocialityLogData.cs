/*
 * Sends the daily log request with an empty body and turns the reply's memberList array into a
 * list of log lines.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 查看日志: the guild's daily log.
/// </summary>
public class SocialityLogData : BaseData
{
    public List<SocialityLogListItem> memberList;

    public static void RequestDailyLog()
    {
        NetworkManager.Instance.sendData(15015, new JSONClass());
    }

    public static SocialityLogData parseData(JSONNode pNode)
    {
        SocialityLogData data = new SocialityLogData();
        // The list is made before the type check, so an absent or non-array memberList leaves it
        // empty rather than null.
        data.memberList = new List<SocialityLogListItem>();
        if (pNode["memberList"] is JSONArray)
        {
            foreach (JSONNode logNode in (JSONArray)pNode["memberList"])
            {
                data.memberList.Add(SocialityLogListItem.parseData(logNode));
            }
        }
        return data;
    }
}

/*
 * Requests one guild's card by its id and copies each field of the reply into the matching member,
 * casting the numbers and reading the text through Value.
 */
using SimpleJSON;

/// <summary>
/// 快速查看公会信息: another guild's card. applyState 0: may apply, 1: applied, else neither.
/// </summary>
public class SocialityViewInfoData : BaseData
{
    public long SocialityId;
    public string SocialityName;
    public int SocialityLevel;
    public int SocialityScore;
    public string SocialityAnnouncement;
    public int numberCount;
    public int maxNumberCount;
    public string masterName;
    public string masterAvatar;
    public int masterLevel;
    public int masterVip;
    public int applyState;

    public static void RequestData(long pSocialityID)
    {
        JSONClass requestData = new JSONClass();
        // The request key is the lowercase socialityId, and the reply uses the same lowercase
        // spelling, while the stored field is capitalised as SocialityId.
        requestData["socialityId"] = pSocialityID;
        NetworkManager.Instance.sendData(15030, requestData);
    }

    /// <summary>
    /// Unlike the other data classes here, this parser is spelled ParseData with a capital P, so
    /// callers must use that name.
    /// </summary>
    public static SocialityViewInfoData ParseData(JSONNode pNode)
    {
        SocialityViewInfoData data = new SocialityViewInfoData();
        data.SocialityId = (long)pNode["socialityId"];
        // Text fields are read through Value, which gives the node's string form instead of a
        // numeric cast.
        data.SocialityName = pNode["socialityName"].Value;
        data.SocialityLevel = (int)pNode["socialityLevel"];
        data.SocialityScore = (int)pNode["socialityScore"];
        data.SocialityAnnouncement = pNode["socialityAnnouncement"].Value;
        data.numberCount = (int)pNode["numberCount"];
        data.maxNumberCount = (int)pNode["maxNumberCount"];
        data.masterName = pNode["masterName"].Value;
        data.masterAvatar = pNode["masterAvatar"].Value;
        data.masterLevel = (int)pNode["masterLevel"];
        data.masterVip = (int)pNode["masterVip"];
        data.applyState = (int)pNode["applyState"];
        return data;
    }
}

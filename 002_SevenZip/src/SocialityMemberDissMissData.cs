/*
 * Sends the expel request for one member id and reads back the id of the member who was expelled.
 */
using SimpleJSON;

/// <summary>
/// 成员开除: member memberId was expelled from the guild.
/// </summary>
public class SocialityMemberDissMissData : BaseData
{
    public long memberId;

    public static void RequestKickOutSociality(long pMemberID)
    {
        JSONClass requestData = new JSONClass();
        requestData["memberId"] = pMemberID;
        NetworkManager.Instance.sendData(15012, requestData);
    }

    public static SocialityMemberDissMissData parseData(JSONNode pNode)
    {
        SocialityMemberDissMissData data = new SocialityMemberDissMissData();
        // The reply's id is read as a long, the same type the request sends.
        data.memberId = (long)pNode["memberId"];
        return data;
    }
}

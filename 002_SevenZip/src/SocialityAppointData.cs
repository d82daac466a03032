/*
 * Asks the server to give member memberId the job jobID, and reads back the pair the reply
 * carries, under the same keys as the request.
 */
using SimpleJSON;

/// <summary>
/// 成员任命: member memberId now has the job jobID (a SocialityMemberJob).
/// </summary>
public class SocialityAppointData : BaseData
{
    public long memberId;
    public int jobID;

    public static void RequireAppoint(long pMemberID, int pJobID)
    {
        JSONClass requestData = new JSONClass();
        requestData["memberId"] = pMemberID;
        requestData["jobID"] = pJobID;
        NetworkManager.Instance.sendData(15011, requestData);
    }

    /// <summary>
    /// The member and job are taken from the reply, not from the arguments of RequireAppoint.
    /// </summary>
    public static SocialityAppointData parseData(JSONNode pNode)
    {
        SocialityAppointData data = new SocialityAppointData();
        data.memberId = (long)pNode["memberId"];
        data.jobID = (int)pNode["jobID"];
        return data;
    }
}

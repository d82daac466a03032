using SimpleJSON;

/// <summary>
/// One member of the guild; jobID is a SocialityMemberJob, time the milliseconds since the member
/// was online.
/// </summary>
public class SocialityMemberInfoData
{
    public long playerID;
    public string name;
    public string playerAvatar;
    public int lev;
    public int jobID;
    public int historyContribute;
    public int battlePower;
    public long time;

    public static SocialityMemberInfoData parseData(JSONNode pNode)
    {
        SocialityMemberInfoData data = new SocialityMemberInfoData();
        data.playerID = (long)pNode["playerID"];
        data.name = pNode["name"].Value;
        data.playerAvatar = pNode["playerAvatar"].Value;
        data.lev = (int)pNode["lev"];
        data.jobID = (int)pNode["jobID"];
        data.historyContribute = (int)pNode["historyContribute"];
        data.battlePower = (int)pNode["battlePower"];
        data.time = (long)pNode["time"];
        return data;
    }
}

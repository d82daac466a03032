using SimpleJSON;

/// <summary>
/// Reply to an apply or a cancel; join above 0 means the player joined the guild at once. isApply
/// is set by the handler.
/// </summary>
public class SocialityApplyResultData : BaseData
{
    public long allianceId;
    public int join;
    public bool isApply;

    public static SocialityApplyResultData parseData(JSONNode pNode)
    {
        SocialityApplyResultData data = new SocialityApplyResultData();
        data.allianceId = (long)pNode["allianceId"];
        data.join = (int)pNode["join"];
        return data;
    }
}

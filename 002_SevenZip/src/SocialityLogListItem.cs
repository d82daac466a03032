using SimpleJSON;

/// <summary>
/// One line of the guild's daily log.
/// </summary>
public class SocialityLogListItem
{
    public string logTime;
    public string message;

    public static SocialityLogListItem parseData(JSONNode pNode)
    {
        SocialityLogListItem item = new SocialityLogListItem();
        item.logTime = pNode["logTime"].Value;
        item.message = pNode["message"].Value;
        return item;
    }
}

using SimpleJSON;

/// <summary>
/// One player applying to join the guild; time is the milliseconds since the player was online.
/// </summary>
public class SocialityApplyItem
{
    public long playerID;
    public string name;
    public int lev;
    public int battlePower;
    public long time;

    public static SocialityApplyItem parseData(JSONNode pNode)
    {
        SocialityApplyItem item = new SocialityApplyItem();
        item.playerID = (long)pNode["playerID"];
        item.name = pNode["name"].Value;
        item.lev = (int)pNode["lev"];
        item.battlePower = (int)pNode["battlePower"];
        item.time = (long)pNode["time"];
        return item;
    }
}

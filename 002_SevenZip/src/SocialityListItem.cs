using SimpleJSON;

/// <summary>
/// One guild of the guild list. isSelected marks the guild a search asked for.
/// </summary>
public class SocialityListItem
{
    public long id;
    public int rank;
    public string name;
    public int lev;
    public int curMemberCnt;
    public int maxMemberCnt;
    public string presidentName;
    public bool applyState;     //the player has applied to it
    public int needApply;       //0: joined directly, without approval
    public bool isSelected;

    public static SocialityListItem parseData(JSONNode pNode)
    {
        // isSelected is not read from the node, so every parsed item starts unselected.
        SocialityListItem item = new SocialityListItem();
        item.id = (long)pNode["id"];
        item.rank = (int)pNode["rank"];
        item.name = pNode["name"].Value;
        item.lev = (int)pNode["lev"];
        item.curMemberCnt = (int)pNode["curMemberCnt"];
        item.maxMemberCnt = (int)pNode["maxMemberCnt"];
        item.presidentName = pNode["presidentName"].Value;
        // applyState is a bool here, while SocialityViewInfoData.applyState is an int code.
        item.applyState = pNode["applyState"].AsBool;
        item.needApply = (int)pNode["needApply"];
        return item;
    }
}

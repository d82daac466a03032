/*
 * Holds the player's own guild as the server reports it, and sends the guild requests for info,
 * create, quit and notice change. Both info requests use the same command and differ only in type:
 * 0 for a plain query and 1 for the building click. parseData copies type back, so a reply can be
 * told apart. getCurrent returns whatever DataManager last stored, and pUpgradeData looks up the
 * upgrade row by the current level.
 */
using SimpleJSON;

/// <summary>
/// 公会信息: the player's own guild. type 1 marks a reply to the world map building click, which
/// only opens the guild window.
/// </summary>
public class SocialityInfoData : BaseData
{
    /// <summary>
    /// Echoed from the request: 0 for RequestSocialityInfo, 1 for OnClickBuilding.
    /// </summary>
    public int type;
    public long guildID;
    public string guildName;
    public int number;
    public string chiefName;
    public int level;
    public int exp;
    public int curMemberCnt;
    public int maxMemberCnt;
    public int score;
    public int gold;
    public string notice;
    public int career;          //SocialityMemberJob of the player
    public int contribute;      //the player's contribution
    public int donateGold;
    public int maxDonateGold;
    public int lotteryCount;
    public bool needApproval;
    public int minApprovalLevel;

    /// <summary>
    /// The upgrade row of the guild's level.
    /// </summary>
    public SocialityUpgradeMetadata pUpgradeData
    {
        // Looked up on each read, so it follows level after a new reply is stored.
        get { return SocialityUpgradeDataStore.getDataById(level); }
    }

    public static void RequestSocialityInfo()
    {
        JSONClass requestData = new JSONClass();
        requestData["type"] = 0;
        NetworkManager.Instance.sendData(15000, requestData);
    }

    /// <summary>
    /// The reply opens the own guild window, or the guild list without a guild.
    /// </summary>
    public static void OnClickBuilding()
    {
        JSONClass requestData = new JSONClass();
        requestData["type"] = 1;
        NetworkManager.Instance.sendData(15000, requestData);
    }

    /// <summary>
    /// pName is sent as guildName, and the approval settings go with it.
    /// </summary>
    public static void RequestCreateSociality(string pName, bool pNeedApproval, int pMinApprovalLevel)
    {
        JSONClass requestData = new JSONClass();
        requestData["guildName"] = pName;
        // The flag travels as 1 or 0; parseData reads needApproval back with AsBool.
        requestData["needApproval"] = pNeedApproval ? 1 : 0;
        requestData["minApprovalLevel"] = pMinApprovalLevel;
        NetworkManager.Instance.sendData(15002, requestData);
    }

    public static void RequestQuitSociality()
    {
        // No fields are sent, and the request names no guild.
        NetworkManager.Instance.sendData(15008, new JSONClass());
    }

    public static void RequestModifyNotice(string pNotice)
    {
        JSONClass requestData = new JSONClass();
        requestData["notice"] = pNotice;
        NetworkManager.Instance.sendData(15014, requestData);
    }

    /// <summary>
    /// A missing numeric field reads as 0 through SimpleJSON rather than failing, so a partial
    /// reply still builds an object.
    /// </summary>
    public static SocialityInfoData parseData(JSONNode pNode)
    {
        SocialityInfoData data = new SocialityInfoData();
        data.type = (int)pNode["type"];
        data.guildID = (long)pNode["guildID"];
        data.guildName = pNode["guildName"].Value;
        data.number = (int)pNode["number"];
        data.chiefName = pNode["chiefName"].Value;
        data.level = (int)pNode["level"];
        data.exp = (int)pNode["exp"];
        data.curMemberCnt = (int)pNode["curMemberCnt"];
        data.maxMemberCnt = (int)pNode["maxMemberCnt"];
        data.score = (int)pNode["score"];
        data.gold = (int)pNode["gold"];
        data.notice = pNode["notice"].Value;
        data.career = (int)pNode["career"];
        data.contribute = (int)pNode["contribute"];
        data.donateGold = (int)pNode["donateGold"];
        data.maxDonateGold = (int)pNode["maxDonateGold"];
        data.lotteryCount = (int)pNode["lotteryCount"];
        data.needApproval = pNode["needApproval"].AsBool;
        data.minApprovalLevel = (int)pNode["minApprovalLevel"];
        return data;
    }

    public static SocialityInfoData getCurrent()
    {
        return DataManager.Instance.getData<SocialityInfoData>();
    }
}

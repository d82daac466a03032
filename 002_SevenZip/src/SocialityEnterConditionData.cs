/*
 * Sends a new join condition for the guild to the server (cmd 15013), and builds a data object
 * from a reply node that holds the same two fields.
 */
using SimpleJSON;

/// <summary>
/// 批准条件: whether joining the guild needs approval, and the lowest player level it takes.
/// </summary>
public class SocialityEnterConditionData : BaseData
{
    public bool needApproval;
    public int minApprovalLevel;

    public static void RequestModifyCondition(bool pNeedApproval, int pMinApprovalLevel)
    {
        JSONClass requestData = new JSONClass();
        // The approval flag goes to the server as the number 1 or 0, not as a JSON boolean.
        requestData["needApproval"] = pNeedApproval ? 1 : 0;
        requestData["minApprovalLevel"] = pMinApprovalLevel;
        NetworkManager.Instance.sendData(15013, requestData);
    }

    public static SocialityEnterConditionData parseData(JSONNode pNode)
    {
        SocialityEnterConditionData data = new SocialityEnterConditionData();
        data.needApproval = pNode["needApproval"].AsBool;
        data.minApprovalLevel = (int)pNode["minApprovalLevel"];
        return data;
    }
}

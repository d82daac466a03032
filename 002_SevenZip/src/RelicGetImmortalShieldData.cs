/*
 * Sends request 16007 with no body and opens the wait dialog. It maps the reply's score, honour,
 * total shield count and newly gained shield count into a RelicGetImmortalShieldData.
 * ViewRelicBattleInfoData.UpdateByGetShieldData later copies part of this object into the stored
 * battle info.
 */
using UnityEngine;
using SimpleJSON;


/// <summary>
/// 获得不休盾
/// </summary>
public class RelicGetImmortalShieldData : BaseData
{
    /// <summary>
    /// 击杀肉山 积分
    /// </summary>
    public int RoushanScore;
    /// <summary>
    /// 不休盾个数
    /// </summary>
    public int ImmortalShieldCount;

    /// <summary>
    /// 战斗荣誉
    /// </summary>
    public int BattleTotalHonor;

    /// <summary>
    /// 新获得的不休盾个数
    /// </summary>
    public int GainShieldNumber;

    public RelicGetImmortalShieldData()
    {
    }

    public static void RequestData()
    {
        Singleton<NetworkManager>.Instance.sendData(16007, null);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }


    public static RelicGetImmortalShieldData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        // Each JSON field is converted to int on assignment. "buXiuDun" feeds the total shield
        // count and "acquireNumber" feeds the newly gained count.
        return new RelicGetImmortalShieldData
        {
            RoushanScore = pJsonNode["roushanScore"],
            BattleTotalHonor = pJsonNode["totalHonor"],
            ImmortalShieldCount = pJsonNode["buXiuDun"],
            GainShieldNumber = pJsonNode["acquireNumber"]
        };
    }
}

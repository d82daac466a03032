/*
 * Asks the server to exchange diamonds for gold, shows a wait window, and turns the reply into a
 * BuyCoinData holding the multiplier, the amounts earned and paid, the use count and the player's
 * resulting gold and diamond totals.
 */
using UnityEngine;

public class BuyCoinData : BaseData 
{
    public int Multiple;
    public long EarnGold;
    public long CostDiamond;
    public int UseTimes;
    public long NowGold;
    public long NowDiamond;
    
    public static void RequestBuyCoinData()
    {
        // BUY_COIN goes out with no payload, and the DlgTipWait window opens at once; nothing here
        // closes it.
        Singleton<NetworkManager>.Instance.sendData(CMDs.BUY_COIN, null);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }
    
    public static BuyCoinData ParseBuyCoinData(SimpleJSON.JSONNode tJsonNode)
    {
        return new BuyCoinData()
        {
            Multiple = tJsonNode["multiple"],
            EarnGold = tJsonNode["earnGold"],
            CostDiamond = tJsonNode["costDiamond"],
            UseTimes = tJsonNode["goldHandCount"],
			NowGold = tJsonNode["golden"],
			NowDiamond = tJsonNode["diamond"],
        };
    }
}

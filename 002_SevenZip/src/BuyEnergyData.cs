/*
 * Requests an energy purchase with no payload, shows the wait window, and reads the reply into the
 * energy gained, the diamonds spent and the player's new diamond and energy totals.
 */
using UnityEngine;

public class BuyEnergyData : BaseData
{
    public int EarnEnergy;
    public long CostDiamond;
    public long NowDiamond;
    public int NowEnergy;
	
	public static void RequestBuyEnergyData()
	{
        Singleton<NetworkManager>.Instance.sendData(CMDs.BUY_ENERGY, null);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	public static BuyEnergyData ParseBuyCoinData(SimpleJSON.JSONNode tJsonNode)
	{
		return new BuyEnergyData()
		{
            EarnEnergy = tJsonNode["earnTiLi"],
            CostDiamond = tJsonNode["costDiamond"],
            NowDiamond = tJsonNode["diamond"],
            NowEnergy = tJsonNode["tiLi"],
		};
	}
}

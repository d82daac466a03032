/*
 * Client side of VIP and recharge data. UpdateData turns one server reply into a VIP object
 * holding recharge items, VIP details and two activity records, then stores it in DataManager. The
 * other static methods each build a JSON payload and send it with a request code from 7000 to 7004
 * or 7100.
 */
using System.Collections.Generic;
using SimpleJSON;

public class VIP : BaseData
{
	public List<RechargeItem> items;
	public VIPDetail vipInfo;
	public VipRewardData vipRewardData;
	public VIPBuyData vipBuyData;

	public VIP()
	{
	}

	public static void UpdateData(JSONNode node)
	{
		VIP vip = new VIP();
		JSONArray itemJson = node["dealDataList"] as JSONArray;
		vip.items = new List<RechargeItem>();
		foreach (JSONNode item in itemJson)
		{
			vip.items.Add(RechargeItem.Parse(item));
		}

		vip.vipInfo = VIPDetail.Parse(node["vipData"]);
        // Both records start as empty defaults so they are never null when the reply lacks that
        // activity; a later entry of the same type replaces an earlier one.
        vip.vipRewardData = new VipRewardData();
        vip.vipBuyData = new VIPBuyData();
        JSONArray pJsonArray = (JSONArray)node["activityDataList"];
        foreach (JSONNode item in pJsonArray)
        {
            // activityType is read as an int and cast to the enum; types other than Vip and VipBuy
            // are ignored.
            RechargeActivitiesType pType = (RechargeActivitiesType)((int)item["activityType"]);
            switch (pType)
            {
                case RechargeActivitiesType.Vip:
                    {
                        VipRewardData pRewardData = VipRewardData.parseData(item);
                        vip.vipRewardData = pRewardData;
                        break;
                    }
                case RechargeActivitiesType.VipBuy:
                    {
                        VIPBuyData pRewardData = VIPBuyData.parseData(item);
                        vip.vipBuyData = pRewardData;
                        break;
                    }
            }
        }

		Singleton<DataManager>.Instance.setData<VIP>(vip);
	}

	public static void RequestData()
	{
		Singleton<NetworkManager>.Instance.sendData(7000);
	}

	public static void RequestCreatedOrder(int dealId)
	{
		JSONClass client = new JSONClass();
		// Sent as "{gameChannel}_{channelCategory}", e.g. channel "gp" with category "1" gives
		// "gp_1".
		client["channel"] = string.Format("{0}_{1}", GameConfig.Instance.gameChannel, GameConfig.Instance.channelCategory);
		client["dealId"] = dealId;
		Singleton<NetworkManager>.Instance.sendData(7001, client);
	}

	/// <summary>
	/// pPayType defaults to empty and is sent even when empty.
	/// </summary>
	public static void RequestCommitOrder(string orderId, int pState, string pPayType = "")
	{
		JSONClass client = new JSONClass();
		client["orderId"] = orderId;
		client["clientState"] = pState;
		client["payType"] = pPayType;
		Singleton<NetworkManager>.Instance.sendData(7002, client);
	}

	public static void RequestUpdateOrder(string orderId)
	{
		JSONClass client = new JSONClass();
		client["orderId"] = orderId;
		Singleton<NetworkManager>.Instance.sendData(7003, client);
	}

	public static void directlyCommitOrder(string pChannel, string pOrder, float pPrice)
	{
		JSONClass pJson = new JSONClass();
		pJson["channel"] = pChannel;
		pJson["orderId"] = pOrder;
		pJson["money"] = pPrice;
		Singleton<NetworkManager>.Instance.sendData(7004, pJson);
	}

	/// <summary>
	/// Adds the SDK account id and the current server name to the store receipt fields before
	/// sending.
	/// </summary>
	public static void requestAppStoreCommit(string pOrderID, string pAppleData, string pAppleOrderID, string pCurrencyType)
	{
		JSONClass pJson = new JSONClass();
		pJson["orderId"] = pOrderID;
		pJson["appleData"] = pAppleData;
		pJson["appleOrder"] = pAppleOrderID;
		pJson["currency"] = pCurrencyType;
		pJson["dalladexUserId"] = SDKInterface.Instance.accountID;
		pJson["areaServer"] = Singleton<DataManager>.Instance.serverInfo.servername;
		Singleton<NetworkManager>.Instance.sendData(7100, pJson);
	}
}

/*
 * Holds the player's recharge and VIP state in DataManager and builds the requests of the recharge
 * and order flow. UpdateData parses one reply into a fresh VIPData with recharge items, VIP
 * counters and the reward and buy activities, then replaces the stored one. The static helpers on
 * VIPDetail read or change that stored instance in place. The request methods only build JSON
 * payloads and hand them to NetworkManager, and RechargeItem and WeekGoodsData each parse single
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class VIPData:BaseData
{

	public List<RechargeItem> items;
	public VIPDetail vipInfo;
	public VipRewardData vipRewardData;
	public VIPBuyData vipBuyData;

    public VIPData()
	{
	}

	/// <summary>
	/// A new VIPData is built in full and stored only at the end, so if parsing throws, the
	/// previously stored data stays in place.
	/// </summary>
	public static void UpdateData(JSONNode node)
	{
		VIPData data = new VIPData();


        JSONArray dealDataList = node["dealDataList"] as JSONArray;
		data.items = new List<RechargeItem>();
		foreach (JSONNode iter in dealDataList)
			data.items.Add(RechargeItem.Parse(iter));
		data.vipInfo = VIPDetail.Parse(node["vipData"]);
		// Reward and buy data start as empty objects so they are non-null even when no matching
		// activity arrives.
		data.vipRewardData = new VipRewardData();
		data.vipBuyData = new VIPBuyData();
		JSONArray activityDataList = (JSONArray)node["activityDataList"];
		foreach (JSONNode iter in activityDataList)
		{
			RechargeActivitiesType type = (RechargeActivitiesType)(int)iter["activityType"];
			// Activity types other than Vip and VipBuy are skipped; if a type appears twice, the
			// later entry wins.
			switch (type)
			{
			case RechargeActivitiesType.Vip:
				VipRewardData parsedVipData = VipRewardData.parseData(iter);
				data.vipRewardData = parsedVipData;
				break;
			case RechargeActivitiesType.VipBuy:
				VIPBuyData parsedVipBuyData = VIPBuyData.parseData(iter);
				data.vipBuyData = parsedVipBuyData;
				break;
			}
		}
		DataManager.Instance.setData<VIPData>(data);
	}

	/// <summary>
	/// Scans the stored items in order and returns the first with the given dealId, or null if none
	/// matches.
	/// </summary>
	public static RechargeItem GetRechargeItemDataByDealId(int pDealId)
	{
		VIPData data = DataManager.Instance.getData<VIPData>();

		foreach(RechargeItem rcgItem in data.items)
		{
			if (rcgItem.dealId == pDealId)
				return rcgItem;
		}
		return null;
	}

	public static void RequestData()
	{
        NetworkManager.Instance.sendData(CMDs.GET_RECHARGE_ITEMS, null);
	}

	/// <summary>
	/// For the GV channel the channel category is appended after an underscore, e.g. GV with
	/// category 3 gives GV_3; any other channel is sent as it is.
	/// </summary>
	public static void RequestCreatedOrder(int dealId)
	{
		JSONNode request = new JSONClass();

		string channel = string.Empty;
		if (GameConfig.Instance.gameChannel.Equals(GameChannel.GV.ToString()))
		{
			channel = string.Format("{0}_{1}", GameConfig.Instance.gameChannel,GameConfig.Instance.channelCategory);
		}
		else
		{
			channel = string.Format("{0}", GameConfig.Instance.gameChannel);
		}

		request["channel"] = channel;

		request["dealId"] = dealId;
        NetworkManager.Instance.sendData(CMDs.GET_ORDER, request);
	}

    /// <summary>
    /// clientState and payType are sent as given; payType defaults to an empty string.
    /// </summary>
    public static void RequestCommitOrder(string orderId, int pState, string pPayType = "")
	{
        JSONClass request = new JSONClass();
        request["orderId"] = orderId;
        request["clientState"] = pState;
        request["payType"] = pPayType;
        NetworkManager.Instance.sendData(CMDs.COMMIT_ORDER, request);
    }

	public static void RequestUpdateOrder(string orderId)
	{
		JSONNode request = new JSONClass();
		request["orderId"] = orderId;

        NetworkManager.Instance.sendData(CMDs.UPDATE_ORDER, request);
	}
	
	/// <summary>
	/// Sends channel, order id and price to the direct recharge command.
	/// </summary>
	public static void directlyCommitOrder(string pChannel, string pOrder, float pPrice)
	{
		JSONNode request = new JSONClass();
		request["channel"] = pChannel;
		request["orderId"] = pOrder;
		request["money"] = pPrice;
		
		NetworkManager.Instance.sendData(CMDs.DIRECTLY_RECHARGE, request);
	}
	
	/// <summary>
	/// Sends the App Store receipt and order data together with the SDK account id, the current
	/// server name and the app id.
	/// </summary>
	public static void requestAppStoreCommit(string pOrderID, string pAppleData, string pAppleOrderID, string pCurrencyType)
	{
		JSONClass json = new JSONClass();
		json["orderId"] = pOrderID;
		json["appleData"] = pAppleData;
		json["appleOrder"] = pAppleOrderID;
		json["currency"] = pCurrencyType;
        json["dalladexUserId"] = SDKInterface.Instance.accountID;
        json["areaServer"] = DataManager.Instance.serverInfo.servername;
		json["appid"] = GameConfig.Instance.appID;
		
		NetworkManager.Instance.sendData(CMDs.APPSTORE_COMMIT, json);
	}


}

/// <summary>
/// Per-player VIP counters and card expiry values, read from the vipData node of the recharge
/// reply.
/// </summary>
public class VIPDetail
{
	public int vipLevel;
	public int vipExp;
	public int buyTiLiCount;
	public int buyChallenge;
	public int goldHandCount;
	public int normalResetCount;
	public int eliteResetCount;
	public int resourceResetCount;
	public int equipResetCount;
	public int freeSweptCount;
	public long cardPastTime;
	public long weekCardPastTime;

	public bool foreverCard;
	public VIPDetail()
	{
	}

	public static VIPDetail Parse(JSONNode node)
	{
		VIPDetail detail = new VIPDetail();
		// Fields are filled through SimpleJSON's implicit conversions; freeSweptCount comes from
		// the key freeSweepCount.
		detail.vipLevel = node["vipLevel"];
		detail.vipExp = node["vipExp"];
		detail.buyTiLiCount = node["buyTiLiCount"];
		detail.buyChallenge = node["buyChallenge"];
		detail.goldHandCount = node["goldHandCount"];
		detail.normalResetCount = node["normalResetCount"];
		detail.eliteResetCount = node["eliteResetCount"];
		detail.resourceResetCount = node["resourceResetCount"];
		detail.equipResetCount = node["equipResetCount"];
        detail.freeSweptCount = node["freeSweepCount"];
		detail.cardPastTime = node["cardPastTime"];
		detail.weekCardPastTime = node["weekCardPastTime"];
		// foreverCard is true only when the value is exactly 1.
		detail.foreverCard = (long)node["foreverCard"] == 1 ? true : false;
		return detail;
	}

	/// <summary>
	/// Free sweeps left are the metadata allowance for the player's VIP level minus the stored
	/// freeSweptCount, e.g. 5 and 2 give 3; the result goes negative if the stored count exceeds
	/// the allowance.
	/// </summary>
	public static int getVIPFreeSweptCount()
	{
		VIPMetadata meta = VIPDataStore.getVIPMetadata (PlayerDetailData.getCurrent().vipLevel);
		int count = meta.freeSweepCount - getCurrent ().freeSweptCount;
		return count;
	}
	/// <summary>
	/// Returns the stored reset count for the given level type, and 0 for any type not listed.
	/// </summary>
	public static int GetLevelResetMaxCount(LevelType type)
	{
		VIPData data = DataManager.Instance.getData<VIPData>();
		switch (type)
		{
			case LevelType.LevelTypeElite:
				return data.vipInfo.eliteResetCount;
			case LevelType.LevelTypeEquip:
				return data.vipInfo.equipResetCount;
			case LevelType.LevelTypeNormal:
				return data.vipInfo.normalResetCount;
			case LevelType.LevelTypeResource:
				return data.vipInfo.resourceResetCount;
			default:
				return 0;
		}
	}

	/// <summary>
	/// These helpers all go through the VIPData in DataManager, so UpdateData must have stored one
	/// first.
	/// </summary>
	public static VIPDetail getCurrent()
	{
		VIPData data = DataManager.Instance.getData<VIPData>();
		return data.vipInfo;
	}

	public static VipRewardData GetVIPRewardData()
	{
		VIPData data = DataManager.Instance.getData<VIPData>();
		return data.vipRewardData;
	}

	/// <summary>
	/// Replaces the reward data on the stored instance, so later GetVIPRewardData calls return the
	/// new object.
	/// </summary>
	public static void UpdateVIPRewardData (VipRewardData pVipReardData)
	{
		VIPData data = DataManager.Instance.getData<VIPData>();
		data.vipRewardData = pVipReardData;
	}

	public static VIPBuyData GetVIPBuyData ()
	{
		VIPData pVIPData = DataManager.Instance.getData<VIPData>();
		return pVIPData.vipBuyData;
	}

	public static void UpdateVIPBuyData (VIPBuyData pVipBuyData)
	{
		VIPData pVIPData = DataManager.Instance.getData<VIPData>();
		pVIPData.vipBuyData = pVipBuyData;
	}
}

public class RechargeItem
{
	public int dealId;
	public float dealAmount;
	public string goodsID;
	public int diamond;
	public int firstDiamond;
	public int presentDiamond;
	public int vipExp;
	public int openService;
	public bool hasPresent;
	public bool isRecommmend;
	public string title;
	public string description;
	public string priceLabel;
	
	public RechargeItem()
	{ 
	}

	/// <summary>
	/// firstDiamond is read from the key firstPresent, and hasPresent is true only for 1. Display
	/// fields come from the recharge metadata for dealId; without metadata, goodsID, title,
	/// description and priceLabel stay null and isRecommmend stays false.
	/// </summary>
	public static RechargeItem Parse(JSONNode node)
	{
		RechargeItem item = new RechargeItem();
		item.dealId = node["dealId"];
		item.dealAmount = node["dealAmount"];
		item.diamond = node["diamond"];
		item.firstDiamond = node["firstPresent"];
		item.presentDiamond = node["presentDiamond"];
		item.vipExp = node["vipExp"];
		item.openService = node["openService"];
		item.hasPresent = (int)node["hasPresent"] == 1 ? true : false;

		RechargeMetadata metaData = RechargeDataStore.getRechargeMetadata(item.dealId);
		if( metaData != null)
		{
			item.goodsID = metaData.goodsID;
			item.isRecommmend = metaData.isRecommend == 1 ? true : false;
			// title uses normalTipsID and description uses firstTipsID, each passed to
			// Localization.Get as a string key.
			item.title = Localization.Get(metaData.normalTipsID.ToString());
			item.description = Localization.Get(metaData.firstTipsID.ToString());
			item.priceLabel = metaData.priceLable;
		}

		return item;
	}
}

// 每週好禮 data
public class WeekGoodsData : BaseData
{
	public bool 	bExist;		// 當周是否存在
	public bool 	bShow;		// 當周是否顯示
	public int 		mDealId;	// dealId
	public float 	Money;		// 金額
	public string 	mPackageName; // 禮包名稱
	public List<ResourceData> EarnItemList;	// 獲取物品資訊

	/// <summary>
	/// Sends the weekly goods request with no payload.
	/// </summary>
	public static void RequestWeekGoodsData()
	{
		NetworkManager.Instance.sendData(CMDs.WEEK_GOODS, null);
	}

	public static WeekGoodsData ParseWeekGoodsData(JSONNode pJsonNode)
	{
		WeekGoodsData pWeekGoodsData = new WeekGoodsData();
		// exist and show become true only when their value is 1.
		pWeekGoodsData.bExist = (int)pJsonNode["exist"] == 1 ? true : false;
		pWeekGoodsData.bShow = (int)pJsonNode["show"] == 1 ? true : false;
		pWeekGoodsData.mDealId = (int)pJsonNode["dealId"];
		pWeekGoodsData.Money = (float)pJsonNode["money"];
		pWeekGoodsData.mPackageName = (string)pJsonNode["packName"];
		pWeekGoodsData.EarnItemList = new List<ResourceData>();
		
		// If resourceList is missing or not an array, EarnItemList stays empty rather than null.
		if (pJsonNode["resourceList"] is JSONArray)
		{
			JSONArray resourceList = (JSONArray)pJsonNode["resourceList"];
			
			foreach (JSONNode node in resourceList)
			{
				pWeekGoodsData.EarnItemList.Add(ResourceData.ParseJson(node));
			}
		}
		
		return pWeekGoodsData;
	}

	public static WeekGoodsData GetCurrent()
	{
		WeekGoodsData data = DataManager.Instance.getData<WeekGoodsData>();
		return data;
	}


}

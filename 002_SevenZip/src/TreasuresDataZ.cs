/*
 * Runs the treasures card game in the same shape as the luck tavern: entering sends 4103, buying
 * more plays sends 4104 and claiming rewards sends 4105, and each request then opens the
 * DlgTipWait window. The enter reply's cards are parsed with ShopCardInfo, then split so that slot
 * 0 becomes mAllPassReward and every other slot goes into mSoltCardDictionary.
 * GetShopCardInfoBySlot reads that dictionary from the instance DataManager holds. The reward
 * request posts the chosen slots, and its reply becomes a list of dropped resources.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
public class EnterTreasuresData : BaseData
{
	public int mNowDiamond;
	public int mCostItemCount;
	public int mGameTimes;
	public int mBuyTimeCount;
	
	public List<ShopCardInfo> ShopCardList;
	public ShopCardInfo mAllPassReward;
	public Dictionary<int,ShopCardInfo> mSoltCardDictionary;
	
	public static void RequestData()
	{
		NetworkManager.Instance.sendData(4103,null);	
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	public static EnterTreasuresData ParseData(JSONNode pJsonNode)
	{
		EnterTreasuresData currData=new EnterTreasuresData();
		
		currData.mNowDiamond=pJsonNode["diamond"].AsInt;
		currData.mCostItemCount=pJsonNode["itemCount"].AsInt;
		currData.mGameTimes=pJsonNode["time"].AsInt;
		// This value is not in the reply; it is reset to 0 on every parse.
		currData.mBuyTimeCount=0;
		
		currData.ShopCardList=new List<ShopCardInfo>();
		JSONArray CardList=pJsonNode["cards"].AsArray;
		foreach(JSONNode itemNode in CardList)
		{
			currData.ShopCardList.Add(ShopCardInfo.ParseData(itemNode));
		}
		
		currData.mSoltCardDictionary=new Dictionary<int, ShopCardInfo>();
		foreach(ShopCardInfo cardInfo in currData.ShopCardList)
		{
			// A card at slot 3 is stored under key 3 and found by GetShopCardInfoBySlot(3). A
			// second card at slot 3 makes Dictionary.Add throw, while repeated slot 0 cards leave
			// the last one as the reward.
			if(cardInfo.mSlotIndex==0)
			{
				currData.mAllPassReward=cardInfo;
			}
			else
			{
				currData.mSoltCardDictionary.Add(cardInfo.mSlotIndex,cardInfo);
			}
		}
		
		return currData;
	}
	
	/// <summary>
	/// Returns null when the slot has no card, slot 0 included.
	/// </summary>
	public static ShopCardInfo GetShopCardInfoBySlot(int pSoltIndex)
	{
		EnterTreasuresData Dare=DataManager.Instance.getData<EnterTreasuresData>();
		if(Dare.mSoltCardDictionary.ContainsKey(pSoltIndex))
		{
			return Dare.mSoltCardDictionary[pSoltIndex];
		}
		
		return null;
	}  

    public static EnterTreasuresData GetCurrent()
    {
        EnterTreasuresData mData = DataManager.Instance.getData<EnterTreasuresData>();
        return mData;
    }
}

public class TreasuresBuyTimeData : BaseData
{
	public int mDiamond;
	public int mGameTimes;
	public int mBuyCount;
	
	
	public static void RequestData()
	{
		NetworkManager.Instance.sendData(4104,null);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	public static TreasuresBuyTimeData ParseData(JSONNode pJsonNode)
	{
		TreasuresBuyTimeData currData=new TreasuresBuyTimeData();
		
		// The buy reply gives the new diamond balance, the play count and the purchase count.
		currData.mDiamond=pJsonNode["diamond"].AsInt;
		currData.mGameTimes=pJsonNode["time"].AsInt;
		currData.mBuyCount=pJsonNode["buyCount"].AsInt;
		
		return currData;
	}
}

public class TreasuresRewardData : BaseData
{
	public List<ResourceData> EarnResourceList;
	
	public static void RequestData(List<int> soltList)
	{
		JSONClass postData=new JSONClass();
		// Slots go out as an int array under cards.
		postData["cards"]=JSONArray.FromIntArry(soltList.ToArray());
		NetworkManager.Instance.sendData(4105,postData);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	public static TreasuresRewardData ParseData(JSONNode pJsonNode)
	{
		TreasuresRewardData currData=new TreasuresRewardData();
		currData.EarnResourceList=new List<ResourceData>();
		JSONArray ResourceItemlist=pJsonNode["dropList"].AsArray;
		foreach(JSONNode itemNode in ResourceItemlist)
		{
			currData.EarnResourceList.Add(ResourceData.ParseJson(itemNode));
		}
		
		return currData;
	}
	
	public static TreasuresRewardData GetCurrent()
	{
		TreasuresRewardData DareEnd=DataManager.Instance.getData<TreasuresRewardData>();
		return DareEnd;
	}
}

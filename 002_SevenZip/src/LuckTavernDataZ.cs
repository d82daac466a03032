/*
 * Drives the luck tavern card game: entering sends 4100, buying extra plays sends 4101 and
 * claiming rewards sends 4102, and each request opens the DlgTipWait window after sending. The
 * enter reply is split by slot. The card at slot 0 becomes the all-pass reward, and every other
 * card is indexed by its slot in a dictionary that GetShopCardInfoBySlot reads from the
 * DataManager copy. The reward request sends the chosen slot numbers, and its reply is a plain
 * list of dropped resources. ShopCardInfo pairs a slot with its item, and the elf treasures and
 * treasures data reuse it.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class EnterLuckTavernData : BaseData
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
		NetworkManager.Instance.sendData(4100,null);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}

	public static EnterLuckTavernData ParseData(JSONNode pJsonNode)
	{
		EnterLuckTavernData currData=new EnterLuckTavernData();
		
		currData.mNowDiamond=pJsonNode["diamond"].AsInt;
		currData.mCostItemCount=pJsonNode["itemCount"].AsInt;
		currData.mGameTimes=pJsonNode["time"].AsInt;
		// mBuyTimeCount is not read from the reply; it restarts at 0 on every parse.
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
			// Example: cards at slots 0, 1 and 2 give mAllPassReward = the slot 0 card and a
			// dictionary with keys 1 and 2. If several cards have slot 0, the last one wins; a
			// repeated nonzero slot makes Dictionary.Add throw.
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
	/// Returns null for a slot with no card, including 0, because the all-pass reward is kept out
	/// of the dictionary.
	/// </summary>
	public static ShopCardInfo GetShopCardInfoBySlot(int pSoltIndex)
	{
		EnterLuckTavernData Dare=DataManager.Instance.getData<EnterLuckTavernData>();
		if(Dare.mSoltCardDictionary.ContainsKey(pSoltIndex))
		{
			return Dare.mSoltCardDictionary[pSoltIndex];
		}
		
		return null;
	}  

    public static EnterLuckTavernData GetCurrent()
    {
        return DataManager.Instance.getData<EnterLuckTavernData>();
    }
}




public class ShopCardInfo
{
	public int mSlotIndex;
	public ResourceData CardItemData;
	
	public static ShopCardInfo ParseData(JSONNode pJsonNode)
	{
		ShopCardInfo tempCard = new ShopCardInfo();
		tempCard.mSlotIndex= pJsonNode ["slot"].AsInt;
		tempCard.CardItemData=ResourceData.ParseJson(pJsonNode["item"]);
		
		return tempCard;
	}
}



public class LuckTavernBuyTimeData : BaseData
{
	public int mDiamond;
	public int mGameTimes;
	public int mBuyCount;
	
	
	public static void RequestData()
	{
		NetworkManager.Instance.sendData(4101,null);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	public static LuckTavernBuyTimeData ParseData(JSONNode pJsonNode)
	{
		LuckTavernBuyTimeData currData=new LuckTavernBuyTimeData();
		
		// The buy reply gives the new diamond balance, the play count and the purchase count.
		currData.mDiamond=pJsonNode["diamond"].AsInt;
		currData.mGameTimes=pJsonNode["time"].AsInt;
		currData.mBuyCount=pJsonNode["buyCount"].AsInt;
		
		return currData;
	}
}


public class LuckTavernRewardData : BaseData
{
	public List<ResourceData> EarnResourceList;
		
	public static void RequestData(List<int> soltList)
	{
		JSONClass postData=new JSONClass();
		// The selected slots go out as an int array under cards.
		postData["cards"]=JSONArray.FromIntArry(soltList.ToArray());
		NetworkManager.Instance.sendData(4102,postData);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	public static LuckTavernRewardData ParseData(JSONNode pJsonNode)
	{
		LuckTavernRewardData currData=new LuckTavernRewardData();
		currData.EarnResourceList=new List<ResourceData>();
		JSONArray ResourceItemlist=pJsonNode["dropList"].AsArray;
		foreach(JSONNode itemNode in ResourceItemlist)
		{
			currData.EarnResourceList.Add(ResourceData.ParseJson(itemNode));
		}
		
		return currData;
	}
	
	public static LuckTavernRewardData GetCurrent()
	{
		LuckTavernRewardData DareEnd=DataManager.Instance.getData<LuckTavernRewardData>();
		return DareEnd;
	}
}

/*
 * Client side of the elf treasures shop, with four message pairs: entering, resetting, buying and
 * viewing the possible drops. Each request sends one of messages 4200 to 4203 with no body and
 * opens the DlgTipWait window right after sending. Each parse method builds a fresh object from
 * one reply node. Enter and reset read the same layout of diamonds, item count, cards and rare
 * list. Cards go through ShopCardInfo.ParseData and items go through ResourceData.ParseJson.
 * GetCurrent returns the instance DataManager holds.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// Result of one buy: the slot bought, the item received, and the gold and diamond balances after
/// the buy.
/// </summary>
public class BuyElfTreasuresData:BaseData
{
	public int mSlot;
    public ResourceData BuyItemData;
    public long mNowGold;
    public long mNowDiamond;
	
	public static void RequestData()
	{
        // The body is null, so the buy request carries no slot or other argument.
        NetworkManager.Instance.sendData(4202, null);

        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	public static BuyElfTreasuresData ParseData(JSONNode pJsonNode)
	{
		// An object initializer fills all four fields from the one reply; the item node is handed
		// to ResourceData.ParseJson as it is.
		return new BuyElfTreasuresData{
			mSlot=pJsonNode["slot"].AsInt,
			mNowDiamond=pJsonNode["diamond"].AsLong,
			mNowGold=pJsonNode["golden"].AsLong,
			BuyItemData=ResourceData.ParseJson(pJsonNode["item"])
		};
	}   
	
	public static BuyElfTreasuresData GetCurrent()
	{
		BuyElfTreasuresData ELF=DataManager.Instance.getData<BuyElfTreasuresData>();
		return ELF;
	}
}

public class ElfTreasuresMayDorpData:BaseData
{
	public List<ResourceData> mMayDropList;
	
	public static void RequesData()
	{
		NetworkManager.Instance.sendData(4203,null);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	public static ElfTreasuresMayDorpData ParseData(JSONNode pJsonNode)
	{
		ElfTreasuresMayDorpData currData=new ElfTreasuresMayDorpData();
		currData.mMayDropList=new List<ResourceData>();
		// Items are added in dropList order.
		JSONArray DropItemlist=pJsonNode["dropList"].AsArray;
		foreach(JSONNode itemNode in DropItemlist)
		{
			currData.mMayDropList.Add(ResourceData.ParseJson(itemNode));
		}
		
		return currData;
	} 
	
	public static ElfTreasuresMayDorpData GetCurrent()
	{
		ElfTreasuresMayDorpData ELF=DataManager.Instance.getData<ElfTreasuresMayDorpData>();
		return ELF;
	} 
}

public class EnterElfTreasuresData:BaseData
{
	/// <summary>
	/// Diamonds are read as int here, while the buy reply reads them as long.
	/// </summary>
	public int mNowDiamond;
	public int mCostItemCount;
	public List<ShopCardInfo> ShopCardList;
	
	public List<ResourceData> RareDorpList;
	
	public static void RequesData()
	{
        NetworkManager.Instance.sendData(4200, null);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	/// <summary>
	/// Cards and rareList are kept as separate lists in reply order; no slot lookup is built from
	/// the cards.
	/// </summary>
	public static EnterElfTreasuresData ParseData(JSONNode pJsonNode)
	{
		EnterElfTreasuresData currData=new EnterElfTreasuresData();
		
		currData.mNowDiamond=pJsonNode["diamond"].AsInt;
		currData.mCostItemCount=pJsonNode["itemCount"].AsInt;
		
		currData.ShopCardList=new List<ShopCardInfo>();
		JSONArray CardList=pJsonNode["cards"].AsArray;
		foreach(JSONNode itemNode in CardList)
		{
			currData.ShopCardList.Add(ShopCardInfo.ParseData(itemNode));
		}

		currData.RareDorpList=new List<ResourceData>();
		JSONArray RareItemlist=pJsonNode["rareList"].AsArray;
		foreach(JSONNode itemNode in RareItemlist)
		{
			currData.RareDorpList.Add(ResourceData.ParseJson(itemNode));
		}
		
		return currData;
	}
	
	public static EnterElfTreasuresData GetCurrent()
	{
		EnterElfTreasuresData DareEnd=DataManager.Instance.getData<EnterElfTreasuresData>();
		return DareEnd;
	}
}


/// <summary>
/// Same fields and parsing as EnterElfTreasuresData, filled from the reset reply; this class has no
/// GetCurrent of its own.
/// </summary>
public class ResetElfTreasuresData:BaseData
{
	public int mNowDiamond;
	public int mCostItemCount;
	public List<ShopCardInfo> ShopCardList;

	public List<ResourceData> RareDorpList;
	
	public static void RequestData()
	{
        NetworkManager.Instance.sendData(4201, null);

        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	public static ResetElfTreasuresData ParseData(JSONNode pJsonNode)
	{
		ResetElfTreasuresData torunamentNode=new ResetElfTreasuresData();
		
		torunamentNode.mNowDiamond=pJsonNode["diamond"].AsInt;
		torunamentNode.mCostItemCount=pJsonNode["itemCount"].AsInt;
		
		torunamentNode.ShopCardList=new List<ShopCardInfo>();
		JSONArray CardList=pJsonNode["cards"].AsArray;
		foreach(JSONNode itemNode in CardList)
		{
			torunamentNode.ShopCardList.Add(ShopCardInfo.ParseData(itemNode));
		}
		
		torunamentNode.RareDorpList=new List<ResourceData>();
		JSONArray RareItemlist=pJsonNode["rareList"].AsArray;
		foreach(JSONNode itemNode in RareItemlist)
		{
			torunamentNode.RareDorpList.Add(ResourceData.ParseJson(itemNode));
		}
		
		return torunamentNode;
	} 
}

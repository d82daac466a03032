/*
 * Applies JSON replies about the bag, the shop, item composing, selling and battle drops, with one
 * BaseDataHandler subclass per reply overriding handleCorrect. A typical handler parses the reply
 * into a data object and may store it in DataManager. It then folds item and resource changes into
 * the static BagData and ResourceData helpers and raises an event string, so listeners read the
 * updated state. Several handlers first close the DlgTipWait window, and the purchase handlers
 * also open the reward dialog with the items gained.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

//背包数据信息
public class BagDataHandle : BaseDataHandler
{
	/// <summary>
	/// Replaces the stored BagData with the freshly parsed one before raising BagDataResponse, so
	/// listeners see the new bag.
	/// </summary>
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		BagData pBagData = BagData.parseBagData(pJsonNode);
		DataManager.Instance.setData<BagData>(pBagData);
		
		RaiseEvent(BagDataEvent.BagDataResponse.ToString());
	}
}

// 购买物品
public class BuyItemDataHandle : BaseDataHandler
{
	/// <summary>
	/// Each earned item is added to the bag and also copied into a plain ItemData holding only id
	/// and count, for the reward dialog. Costs are applied next, and the goods id held in the
	/// static BuyItemData.CurrentBuyGoodsId is passed to OpenShopData.GoodsSellSuccess.
	/// </summary>
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		BuyItemData pBuyData = BuyItemData.parseBuyItemData(pJsonNode);
		DataManager.Instance.setData<BuyItemData> (pBuyData);

		List<ItemData> pEarnCardList = new List<ItemData>();

		foreach (BagItemData pItemData in pBuyData.EarnItemList)
		{
			BagData.AddItem(pItemData);

			ItemData ItemData = new ItemData();
			ItemData.itemId = pItemData.itemId;
			ItemData.itemCount = pItemData.itemCount;
			pEarnCardList.Add(ItemData);
		}

		ResourceData.updateResourceData(pBuyData.CostResourceList);
		UIWindowManager.Instance.OpenWindow(WindowID.DlgGetReward, RewardDataType.ItemData, pEarnCardList);
		OpenShopData.GoodsSellSuccess(BuyItemData.CurrentBuyGoodsId);
		RaiseEvent(ShopEvent.BuyItemResponse.ToString());
	}

}

public class BuyMultiItemsDataHandle : BaseDataHandler
{
	/// <summary>
	/// Same flow as BuyItemDataHandle, except that the shop is updated through GoodsSellAllSuccess
	/// instead of with a single goods id, and that call comes before the reward dialog opens.
	/// </summary>
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
		BuyMultiItemsData pBuyData = BuyMultiItemsData.parseBuyItemData(pJsonNode);
		DataManager.Instance.setData<BuyMultiItemsData>(pBuyData);

		List<ItemData> pEarnCardList = new List<ItemData>();

		foreach (BagItemData pItemData in pBuyData.EarnItemList)
		{
			BagData.AddItem(pItemData);

			ItemData ItemData = new ItemData();
			ItemData.itemId = pItemData.itemId;
			ItemData.itemCount = pItemData.itemCount;
			pEarnCardList.Add(ItemData);
		}

		ResourceData.updateResourceData(pBuyData.CostResourceList);
        OpenShopData.GoodsSellAllSuccess();
        
		UIWindowManager.Instance.OpenWindow(WindowID.DlgGetReward, RewardDataType.ItemData, pEarnCardList);
		RaiseEvent(ShopEvent.BuyItemResponse.ToString());
	}
}

//合成装备数据信息
public class ComposeEquipDataHandle: BaseDataHandler
{
	/// <summary>
	/// Consumed items leave the bag before the crafted ones are added; gold is set to the absolute
	/// nowGold from the reply rather than adjusted by a delta.
	/// </summary>
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);
		ComposeEquipData pEquipData = ComposeEquipData.parseEquipCompose(pJsonNode);

		foreach(BagItemData item in pEquipData.costItemData)
		{
			BagData.RemoveItem(item);
		}

		foreach(BagItemData item in pEquipData.earnItemData)
		{
			BagData.AddItem(item);
		}
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, pEquipData.nowGold);
		RaiseEvent(HeroDataEvent.ComposeEquipSuccess.ToString());
	}
}

//合成碎片数据信息
public class ComposeItemDataHandle: BaseDataHandler
{
	/// <summary>
	/// Mirrors ComposeEquipDataHandle for fragments: costs are removed, earnings added and gold
	/// overwritten with nowGold, then ComposeItemSuccess is raised.
	/// </summary>
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);
		ComposeItemData pComposeItemData = ComposeItemData.parseItemCompose(pJsonNode);
		
		foreach(BagItemData item in pComposeItemData.costItemData)
		{
			BagData.RemoveItem(item);
		}
		
		foreach(BagItemData item in pComposeItemData.earnItemData)
		{
			BagData.AddItem(item);
		}
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, pComposeItemData.nowGold);
		RaiseEvent(HeroDataEvent.ComposeItemSuccess.ToString());
	}
}
public class HiddenRewardDataHandle : BaseDataHandler
{
	/// <summary>
	/// Adds the hidden rewards to the bag and shows them in DlgHiddenReward; nothing is stored in
	/// DataManager and no event is raised.
	/// </summary>
	protected override void handleCorrect (int pCodeState, JSONNode pJsonNode)
	{
		HiddenRewardData pHiddenData = HiddenRewardData.parseBuyItemData(pJsonNode);
		List<ItemData> pEarnCardList = new List<ItemData>();

		foreach (BagItemData pItemData in pHiddenData.EarnItemList)
		{
			BagData.AddItem(pItemData);
			
			ItemData ItemData = new ItemData();
			ItemData.itemId = pItemData.itemId;
			ItemData.itemCount = pItemData.itemCount;
			pEarnCardList.Add(ItemData);
		}
		UIWindowManager.Instance.OpenWindow(WindowID.DlgHiddenReward, pEarnCardList);
	}

	/// <summary>
	/// The empty override means an error reply does nothing here, and the base class's error
	/// handling is skipped.
	/// </summary>
	protected override void handlerError (int pCodeState, JSONNode pJsonNode)
	{
	}
}
//商店数据信息
public class OpenShopDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		OpenShopData pShopData = OpenShopData.parseOpenShopData(pJsonNode);
		DataManager.Instance.setData<OpenShopData>(pShopData);
		
		RaiseEvent(ShopEvent.ShopDataRespose.ToString());
	}
}

//重置商店信息
public class ResetShopDataHandle:BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		ResetShopData pResetShopData = ResetShopData.parseResetShopData(pJsonNode);
		// The reset reply's goods list is pushed into the current shop data.
		OpenShopData.UpdateGoodsDataList(pResetShopData.shopData.goodsDataList);

		PlayerDetailData data = PlayerDetailData.getCurrent();
		// Costs of any type other than Diamond, Gold or Honour are ignored; Gold and Honour are
		// only adjusted locally by subtracting Value1, e.g. 500 gold with a cost of 100 leaves
		// 400.
		foreach (ResourceData pResData in pResetShopData.costResource)
		{
			if (pResData.Type == ResourceType.Diamond)
			{
				// The costs come off the cached totals; the diamond total from the server is set
				// after this loop, so it is what stays.
				data.diamond = data.diamond - pResData.Value1;
			}
			else if(pResData.Type == ResourceType.Gold)
			{
				data.gold = data.gold - pResData.Value1;

			}
			else if (pResData.Type == ResourceType.Honour)
			{
				data.honour = data.honour - pResData.Value1;
			}
		}
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond, pResetShopData.Diamond);

		RaiseEvent(ShopEvent.ResetItemResponse.ToString());
	}
}

//出售物品
public class SellBagItemDataHandle:BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);
		// golden is the player's new gold total and is written as an absolute value.
		long golden = (int)pJsonNode["golden"];
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, golden);
		
		// Each entry of costItemList is parsed into a BagItemData and removed from the bag.
		JSONArray itemList = (pJsonNode["costItemList"]).AsArray;
		
		foreach (JSONNode node in itemList)
		{
			BagData.RemoveItem(BagItemData.ParseJson(node));
		}
    }
}

//战斗中掉落物品
public class UpdateBagItemDataHandle: BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		// Dropped items go through BagData.UpdateItem rather than AddItem, one call per entry of
		// itemList.
		JSONArray itemList = (pJsonNode["itemList"]).AsArray;
		
		foreach (JSONNode node in itemList)
		{
			BagData.UpdateItem(BagItemData.ParseJson(node));
		}
	}
}

//使用英雄经验卡
public class UseHeroItemDataHandle:BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		// Closes the wait dialog, then stores the parsed result for listeners of
		// UseHeroItemResponse.
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);
		UseHeroItemData pUseHeroItemData = UseHeroItemData.parseUseHeroItem(pJsonNode);
		DataManager.Instance.setData<UseHeroItemData>(pUseHeroItemData);
		
		RaiseEvent(BagDataEvent.UseHeroItemResponse.ToString());
	}
}

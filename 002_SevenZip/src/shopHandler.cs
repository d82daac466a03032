/*
 * Four reply handlers for the luck tavern and treasure shops. Each one closes the wait tip, runs
 * the base handling, parses its data, stores it in DataManager and raises its ShopEvent. Both
 * entry handlers deduct the reported cost count from the bag, using the item named by the first
 * cost entry of dock record 1 or 2. The luck-tavern entry and buy-time handlers also write the new
 * diamond total into player details.
 */
using UnityEngine;

public class EnterLuckTavernDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		base.handleCorrect (pCodeState, pJsonNode);
		EnterLuckTavernData data = EnterLuckTavernData.ParseData(pJsonNode);
		
		Singleton<DataManager>.Instance.setData<EnterLuckTavernData>(data);
		// Writes the diamond total directly and raises PlayerDetailEvent so that listeners
		// refresh.
		PlayerDetailData.getCurrent().diamond = data.mNowDiamond;
		NotifyManager.RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
		
		// A zero or negative cost count removes nothing. Otherwise the count, for example 3, is
		// removed from the item named by dockCost[0].
		if(data.mCostItemCount > 0)
		{
			BagItemData itemData = new BagItemData();
			ResourceData resourceData = ResourceData.FromString(DockDataStore.getDataByID(1).dockCost[0]);
			itemData.itemId = resourceData.Value1;
			itemData.itemCount = data.mCostItemCount;
			BagData.RemoveItem(itemData);
		}
		
		RaiseEvent(ShopEvent.EnterLuckTavern.ToString());
	}
}

public class LuckTavernBuyTimeDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		base.handleCorrect (pCodeState, pJsonNode);
		LuckTavernBuyTimeData data = LuckTavernBuyTimeData.ParseData(pJsonNode);
		
		Singleton<DataManager>.Instance.setData<LuckTavernBuyTimeData>(data);
		
		// Copies the new play and purchase counts onto the stored EnterLuckTavernData, so it
		// reflects the purchase without a new enter request.
		EnterLuckTavernData.GetCurrent().mGameTimes = data.mGameTimes;
		EnterLuckTavernData.GetCurrent().mBuyTimeCount = data.mBuyCount;
		PlayerDetailData.getCurrent().diamond = data.mDiamond;
		NotifyManager.RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
		
		RaiseEvent(ShopEvent.LuckTavernBuyTime.ToString());
	}
}

public class LuckTavernRewardDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		base.handleCorrect (pCodeState, pJsonNode);
		LuckTavernRewardData data = LuckTavernRewardData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<LuckTavernRewardData>(data);
		
		RaiseEvent(ShopEvent.LuckTavernReward.ToString());
	}
}

public class EnterTreasuresDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		base.handleCorrect (pCodeState, pJsonNode);
		EnterTreasuresData data = EnterTreasuresData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<EnterTreasuresData>(data);
		
		if(data.mCostItemCount > 0)
		{
			BagItemData itemData = new BagItemData();
			
			// This is the same deduction as the luck tavern, but it uses dock record 2.
			ResourceData resourceData = ResourceData.FromString(DockDataStore.getDataByID(2).dockCost[0]);
			itemData.itemId = resourceData.Value1;
			itemData.itemCount = data.mCostItemCount;
			BagData.RemoveItem(itemData);
		}
		
		RaiseEvent(ShopEvent.EnterTreasure.ToString());
	}
}

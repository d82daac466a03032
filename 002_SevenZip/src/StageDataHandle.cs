/*
 * Applies stage-related server responses to the client state. StageDataHandle stores a full
 * StageData in DataManager. The reset, sweep, chapter-update and level-update handlers all fetch
 * that stored object and merge partial updates into it, so a StageData must be stored first. The
 * reward and sweep handlers also update the player's currencies and bag. They then open a window
 * built from what was gained.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GetStageRewardsDataHandele : BaseDataHandler 
{
	public GetStageRewardsDataHandele() {}

	protected override void handleCorrect( int pCodeState, SimpleJSON.JSONNode pJsonNode )
	{
		// The wait dialog is closed first, so it is gone before the reward window opens at the
		// end.
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		GetMapRewardsData onGetMapRewardsData = GetMapRewardsData.ParseGetMapRewardData(pJsonNode);
		// The response gives gold and diamond as new totals, so the gain is found by subtracting
		// the stored amount. This must run before UpdatePlayerResource overwrites it. For example,
		// a stored 1200 and a response of 1500 give a shown gain of 300.
		long diffGold = onGetMapRewardsData.golden - PlayerDetailData.getCurrent().gold;
		long diffDiamond = onGetMapRewardsData.diamond - PlayerDetailData.getCurrent().diamond;
		ResourceData.UpdatePlayerResource( PlayerAttributeType.Gold, onGetMapRewardsData.golden );
		ResourceData.UpdatePlayerResource( PlayerAttributeType.Diamond, onGetMapRewardsData.diamond );
		foreach(ItemData item in onGetMapRewardsData.mEarnItemList)
		{
			BagData.AddItem(item.ToBagItemData());
		}
		// Saves the map's new reward phase so the same phase is not offered again from the
		// client's stored data.
		StageData.UpdateRewardPhase(onGetMapRewardsData.mapId,onGetMapRewardsData.currentRewardPhase);
		
		// The display list is built separately from the bag update: items first, then gold and
		// diamond.
		List<ResourceData> resList = new List<ResourceData>();
		foreach(ItemData item in onGetMapRewardsData.mEarnItemList)
		{
			resList.Add(item.ToResourceData());
		}
		// Only a positive difference is listed. If the total did not rise, or fell, no gold entry
		// is shown.
		if(diffGold > 0)
		{
			ResourceData res = new ResourceData();
			res.Type = ResourceType.Gold;
			// The long difference is narrowed to int for Value1.
			res.Value1 = (int)diffGold;
			resList.Add(res);
		}
		if(diffDiamond > 0)
		{
			ResourceData res = new ResourceData();
			res.Type = ResourceType.Diamond;
			res.Value1 = (int)diffDiamond;
			resList.Add(res);
		}

		// Opens the reward window with the list that was just built, tagged as ResourceData so the
		// window reads it as such.
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward ,RewardDataType.ResourceData,resList);
	}
}

public class ResetStageDataHandle : BaseDataHandler 
{ 
	public ResetStageDataHandle() {}
	protected override void handleCorrect( int pCodeState, SimpleJSON.JSONNode pJsonNode )
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		// The player's base resources come from the "playerData" node and stronghold levels from
		// "strongholdData". Both nodes must be present in a reset response.
		ResourceData.UpdatePlayerResourceByBaseData(PlayerBaseData.ParseBaseData(pJsonNode["playerData"]));
		
		// Uses the StageData already stored by StageDataHandle; this handler does not create one.
		StageData onStageData = Singleton<DataManager>.Instance.getData<StageData>();
		onStageData.UpdateStageLevel(StageLevelData.parseStageLevelData(pJsonNode["strongholdData"]));

	}
}

public class StageDataHandle : BaseDataHandler
{
	public StageDataHandle() : base(){}
	
	protected override void handleCorrect( int pCodeState, SimpleJSON.JSONNode pJsonNode )
	{
		// Replaces the whole stored StageData and only then raises StageDataResponse, so listeners
		// read the new object.
		StageData onStageData = StageData.ParseStageData(pJsonNode);
		Singleton<DataManager>.Instance.setData<StageData>(onStageData);
		RaiseEvent(StageDataEvent.StageDataResponse.ToString());
	}
}

public class SweptStageDataHandle : BaseDataHandler
{
	public SweptStageDataHandle() : base(){}
	
	protected override void handleCorrect( int pCodeState, SimpleJSON.JSONNode pJsonNode )
	{

		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
		
		// Sweep results are applied in this order. First the free-sweep count is set on the
		// current VIPDetail. Cost items are removed from the bag, then level rewards are applied
		// as resources and other items are added. Player base data comes next, and the stage level
		// is updated last.
		SweptStageData onReceivedData = SweptStageData.ParseSweptData(pJsonNode);
		VIPDetail vipDataDetail = VIPDetail.getCurrent();
		vipDataDetail.freeSweptCount = onReceivedData.freeSweptCount;
		
		foreach( ItemData item in onReceivedData.costItems )
		{
			BagData.RemoveItem( item.ToBagItemData() );
		}

		ResourceData.updateResourceData(onReceivedData.levelItems);
		
		foreach(ItemData item in onReceivedData.otherItems)
		{
			BagData.AddItem( item.ToBagItemData() );
		}

		// Player base data is applied after the resource and bag updates above.
		ResourceData.UpdatePlayerResourceByBaseData( onReceivedData.playerData );
		
		StageData onStageData = Singleton<DataManager>.Instance.getData<StageData>();
		onStageData.UpdateStageLevel(onReceivedData.strongHoldData);

		if( onReceivedData != null )
		{
			// The sweep panel gets a SweptResultUIData wrapping the whole parsed response.
			SweptResultUIData pData = new SweptResultUIData(onReceivedData);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.LevelSweptPanel , pData);
		}

		// TaskChange is raised last, after every state change above, so task listeners see the
		// finished sweep.
		RaiseEvent(TaskEvent.TaskChange.ToString());
	}
}

public class UpdateStageChapterDataHandle : BaseDataHandler
{
	public UpdateStageChapterDataHandle() {}

	protected override void handleCorrect( int pCodeState, SimpleJSON.JSONNode pJsonNode )
	{
		StageData onStageData = Singleton<DataManager>.Instance.getData<StageData>();
		// Each entry of "mapDataList" is parsed and merged into the stored StageData one by one.
		// An empty array merges nothing, and the normal and elite levels below are still updated.
		foreach(SimpleJSON.JSONNode mapDic in pJsonNode["mapDataList"].AsArray)
		{
			onStageData.UpdateStageChapter(StageChapterData.parseStageData(mapDic));
		}
		// The two level values are cast from their JSON nodes to int.
		onStageData.UpdateStageData((int)pJsonNode["normalLevel"],(int)pJsonNode["eliteLevel"]);
	}
}

public class UpdateStageLevelDataHandle : BaseDataHandler
{
	public UpdateStageLevelDataHandle() {}
	
	protected override void handleCorrect( int pCodeState, SimpleJSON.JSONNode pJsonNode )
	{
		// Only the stronghold node is read, and it is merged into the stored StageData.
		StageData onStageData = Singleton<DataManager>.Instance.getData<StageData>();
		onStageData.UpdateStageLevel(StageLevelData.parseStageLevelData(pJsonNode["strongholdData"]));
	}
}

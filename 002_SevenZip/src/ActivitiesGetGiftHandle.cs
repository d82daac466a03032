/*
 * Handles the reply to a gift claim. It closes the wait dialog and stores the parsed result. On a
 * successful pickup it shows and applies the earned resources and deducts diamond costs from the
 * local player. It then raises the player-detail and gift events.
 */
using UnityEngine;

public class ActivitiesGetGiftHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		Singleton <UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		ActivitiesGetGiftData mData = ActivitiesGetGiftData.parseData(pJsonNode);
		Singleton <DataManager>.Instance.setData<ActivitiesGetGiftData>(mData);
		if (mData.nPickupState == 1)
		{
			Singleton <UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward,RewardDataType.ResourceData,mData.mEarnList);
            ResourceData.updateResourceData(mData.mEarnList);
			if (mData.mCostList.Count > 0)
			{
				foreach (ResourceData item in mData.mCostList)
				{
					if (item.Type == ResourceType.Diamond)
					{
						// Only Diamond entries are subtracted locally, using Value1 as the amount;
						// other cost types change nothing here.
						PlayerDetailData.getCurrent().diamond -= item.Value1;
					}
				}
			}
		}

		NotifyManager.RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
		RaiseEvent(RechargeActivitiesEvent.RechargeActivitiesGiftResponse.ToString());	
	}
}

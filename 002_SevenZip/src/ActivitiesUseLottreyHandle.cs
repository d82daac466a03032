/*
 * Applies a lottery draw reply. It stores the reply, adds the earned resources and sets the bag
 * count of a fixed item to the lottery data's nCount, then raises the lottery event.
 */
using UnityEngine;

public class ActivitiesUseLottreyHandle : BaseDataHandler 
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		ActivitiesUseLotteryData mData = ActivitiesUseLotteryData.parseData (pJsonNode);
		Singleton<DataManager>.Instance.setData<ActivitiesUseLotteryData> (mData);
		ResourceData.updateResourceData(mData.mEarnList);
		// The direct cast throws InvalidCastException if mActiviityData is not an
		// ActivityLotteryData.
		ActivityLotteryData rLotteryData = (ActivityLotteryData)mData.mActiviityData;		
		BagData.UpdateItem(new BagItemData{itemId = 20000387 ,itemCount= rLotteryData.nCount});

		RaiseEvent(RechargeActivitiesEvent.RechargeLotteryResponse.ToString());
	}
}

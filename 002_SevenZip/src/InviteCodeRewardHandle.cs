/*
 * Stores the invite-code reward reply and opens the reward dialog listing its earned resources; no
 * event is raised.
 */
using UnityEngine;

public class InviteCodeRewardHandle :BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		InviteCodeRewardData mData = InviteCodeRewardData.parseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<InviteCodeRewardData>(mData);
		Singleton <UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward,RewardDataType.ResourceData,mData.mEarnResourceDataList);
	}
}

/*
 * Handles a claimed mail reward: closes the wait dialog, stores the reply and marks the mail using
 * the static GetRewardMailId rather than a reply field. It applies the earned resources and shows
 * them only when any exist.
 */
using UnityEngine;

public class GetMailRewardDataHandle : BaseDataHandler
{
  protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
  {
  	Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
    GetMailRewardData mData = GetMailRewardData.ParseGetMailRewardData(pJsonNode);
    Singleton<DataManager>.Instance.setData<GetMailRewardData>(mData);
    OpenMailData.UpdateOpenMailData(GetMailRewardData.GetRewardMailId);
    ResourceData.updateResourceData(mData.earnResouceList);
	if(mData.earnResouceList.Count > 0)
    	Singleton<UIWindowManager>.Instance.OpenWindow (WindowID.DlgGetReward,RewardDataType.ResourceData,mData.earnResouceList);
    RaiseEvent(MailEvent.GetMailRewardResponse.ToString());
  }
}

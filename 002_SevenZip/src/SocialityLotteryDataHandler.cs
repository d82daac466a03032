/*
 * Stores a guild lottery reply, credits its earned resources, requests fresh guild info, raises
 * the lottery event and closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityLotteryDataHandler : BaseDataHandler
{
	public SocialityLotteryDataHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityLotteryData tSocialityLotteryData = SocialityLotteryData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityLotteryData>(tSocialityLotteryData);
        
        ResourceData.updateResourceData(tSocialityLotteryData.mEarnList);
        // Guild info is requested again after the lottery, so guild-side values reload from the
        // server.
        SocialityInfoData.RequestSocialityInfo();

        RaiseEvent(SocialityEvent.SocialityLotteryRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
    }
}

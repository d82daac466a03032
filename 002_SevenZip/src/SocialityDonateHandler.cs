/*
 * Stores a donation reply, shows its reward list in the reward dialog, raises the donate event and
 * closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityDonateHandler : BaseDataHandler
{
	public SocialityDonateHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityDonateData tSocialityDonateData = SocialityDonateData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityDonateData>(tSocialityDonateData);
        
        // The reward dialog is given mRewardList tagged as resource data.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward,new object[]{ RewardDataType.ResourceData, tSocialityDonateData.mRewardList });

        RaiseEvent(SocialityEvent.SocialityDonateRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
    }
}

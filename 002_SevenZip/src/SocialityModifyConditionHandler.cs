/*
 * Stores new guild entry conditions and copies them into the current guild info. It then raises
 * the modify event, closes the wait dialog and shows a localized success tip.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityModifyConditionHandler : BaseDataHandler
{
	public SocialityModifyConditionHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityEnterConditionData tSocialityEnterConditionData = SocialityEnterConditionData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityEnterConditionData>(tSocialityEnterConditionData);
		
		// Read back from DataManager after storing, so the copy below uses whatever instance
		// DataManager now holds.
		SocialityEnterConditionData tNewData = Singleton< DataManager >.Instance.getData<SocialityEnterConditionData>();
        SocialityInfoData tSocialityInfoData = SocialityInfoData.getCurrent();
        // Both objects must exist; if either is null the guild info is left unchanged, but the
        // event and tip still follow.
        if(tNewData != null && tSocialityInfoData != null)
        {
            tSocialityInfoData.needApproval = tNewData.needApproval;
			tSocialityInfoData.minApprovalLevel = tNewData.minApprovalLevel;
        }

        RaiseEvent(SocialityEvent.SocialityModifyConditionRequest.ToString());

		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        //提示设置成功
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { Localization.Get("SetSuccess") });
    }
}

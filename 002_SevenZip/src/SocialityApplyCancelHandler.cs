/*
 * Stores a cancelled-application reply, raises the cancel event and then closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityApplyCancelHandler : BaseDataHandler
{
	public SocialityApplyCancelHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityApplyResultData tSocialityApplyResultData = SocialityApplyResultData.parseData(pJsonNode);
        // isApply is forced false here, while the apply handler sets it true. Listeners reading
        // the shared SocialityApplyResultData can tell the two replies apart this way.
        tSocialityApplyResultData.isApply = false;
        Singleton<DataManager>.Instance.setData<SocialityApplyResultData>(tSocialityApplyResultData);

        RaiseEvent(SocialityEvent.SocialityApplyCancelRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
	}
}

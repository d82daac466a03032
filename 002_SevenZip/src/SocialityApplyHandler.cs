/*
 * Stores an application reply marked as an apply and records the reply's alliance id on the
 * player. It then raises the apply and task-change events and closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityApplyHandler : BaseDataHandler
{
	public SocialityApplyHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityApplyResultData tSocialityApplyResultData = SocialityApplyResultData.parseData(pJsonNode);
        tSocialityApplyResultData.isApply = true;
        Singleton<DataManager>.Instance.setData<SocialityApplyResultData>(tSocialityApplyResultData);

        // The player's guildID is overwritten with the reply's allianceId, whatever it held
        // before.
        PlayerDetailData.getCurrent().guildID = tSocialityApplyResultData.allianceId;

        RaiseEvent(SocialityEvent.SocialityApplyRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        
        RaiseEvent(TaskEvent.TaskChange.ToString());
    }
}

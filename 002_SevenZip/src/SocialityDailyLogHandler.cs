/*
 * Parses the guild daily log reply into SocialityLogData and stores it. It then raises the daily
 * log event and closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityDailyLogHandler : BaseDataHandler
{
	public SocialityDailyLogHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityLogData tSocialityLogData = SocialityLogData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityLogData>(tSocialityLogData);

        RaiseEvent(SocialityEvent.SocialityDailyLogRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
	}
}

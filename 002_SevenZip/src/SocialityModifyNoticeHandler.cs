/*
 * The notice reply body is ignored; the handler only raises the notice event and closes the wait
 * dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityModifyNoticeHandler : BaseDataHandler
{
	public SocialityModifyNoticeHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        RaiseEvent(SocialityEvent.SocialityModifyNoticeRequest.ToString());
		
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
	}
}

/*
 * Stores a member appointment reply and then branches on the job id it carries.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityMemberAppointHandler : BaseDataHandler
{
	public SocialityMemberAppointHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityAppointData tSocialityAppointData = SocialityAppointData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityAppointData>(tSocialityAppointData);

        // For jobID 2 only the member list is requested again; the appoint event is not raised and
        // the wait dialog is not closed here. Any other job raises the event and closes the
        // dialog.
        if (tSocialityAppointData.jobID == 2)
        {
            SocialityMemberListData.RequestMemberList();
        }
        else
        {
            RaiseEvent(SocialityEvent.SocialityMemberAppointRequest.ToString());

            Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        }
    }
}

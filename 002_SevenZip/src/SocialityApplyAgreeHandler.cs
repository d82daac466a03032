/*
 * After an application is accepted, the application list, guild info and member list are each
 * requested again so all three reload.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityApplyAgreeHandler : BaseDataHandler
{
	public SocialityApplyAgreeHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityApplyData.RequestApplyList();
        SocialityInfoData.RequestSocialityInfo();
        SocialityMemberListData.RequestMemberList();
    }
}
